using UnityEngine;
using Common;

/// <summary>
/// Background music and sound effects on the persistent object. Music loops on one AudioSource and
/// is muted, not stopped, while music is switched off, so switching it back on resumes it. Effects
/// go through AudioPlayScript (one AudioSource each) and are skipped while effects are off. Clips
/// come from AudioFactory, which loads them with resLoad. The switches are only held here: gameStart
/// sets them from COM.getHistoryConfig and UI_Main saves them with COM.setHistoryConfig.
/// </summary>
public class AudioMgr : DDOLSingleton<AudioMgr>
{
    AudioSource musicSource;
    AudioPlayScript effectPlayer;
    string musicPath;
    bool isMusicPlay = true;
    bool isEffectPlay = true;
    bool awake;

    /// <summary>
    /// Also runs from the DDOLSingleton constructor, before the component is on its object, so the
    /// sources are only added once there is an object to add them to.
    /// </summary>
    public override void Init()
    {
        if (musicSource != null || !awake)
            return;
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        musicSource.mute = !isMusicPlay;
        effectPlayer = gameObject.AddComponent<AudioPlayScript>();
    }

    void Awake()
    {
        awake = true;
        Init();
    }

    /// <summary>
    /// Asking for the music already playing (or loading) keeps it going. A clip that finishes
    /// loading after another PlayMusic or RemoveClip is dropped.
    /// </summary>
    public void PlayMusic(string path)
    {
        Init();
        if (path == musicPath)
            return;
        musicPath = path;
        AudioFactory.Instance.GetClip(path, (AudioClip clip) => {
            if (clip == null || path != musicPath)
                return;
            musicSource.Stop();
            musicSource.clip = clip;
            musicSource.mute = !isMusicPlay;
            musicSource.Play();
        }, false);
    }

    public void PlayEffect(string path)
    {
        if (!isEffectPlay)
            return;
        Init();
        AudioFactory.Instance.GetClip(path, (AudioClip clip) => {
            if (clip != null && isEffectPlay)
                effectPlayer.PlayEffect(clip);
        });
    }

    /// <summary>
    /// Stops the music and lets go of its clip; the next PlayMusic loads again.
    /// </summary>
    public void RemoveClip()
    {
        musicPath = null;
        if (musicSource == null || musicSource.clip == null)
            return;
        musicSource.Stop();
        AudioClip clip = musicSource.clip;
        musicSource.clip = null;
        AudioFactory.Instance.RemoveClip(clip);
    }

    public void SetIsMusicPlay(bool b)
    {
        isMusicPlay = b;
        if (musicSource != null)
            musicSource.mute = !b;
    }

    public bool GetIsMusicPlay()
    {
        return isMusicPlay;
    }

    public void SetIsEffectPlay(bool b)
    {
        isEffectPlay = b;
    }

    public bool GetIsEffectPlay()
    {
        return isEffectPlay;
    }
}
