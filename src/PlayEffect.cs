/*
 * Prefixes the PATH folder to the clip path that the effect table gives for an EFFECT_TYPE, and
 * has AudioMgr play the result.
 */
using Common;

public class PlayEffect{
    const string PATH = "Audio/effect/";
    public static void Play( EFFECT_TYPE type )
    {
        string path = PATH + GetPath( type );

        DDOLSingleton<AudioMgr>.Instance.PlayEffect(path);
    }

    static string GetPath( EFFECT_TYPE type)
    {
        return GameData.Instance._ldb.getEffectPath(type);
    }

}
