using Common;
using UnityEngine;

public class resPathMgr : Singleton<resPathMgr>
{
    public string GetPersistentFilePath(string fileName, bool isAddFile = true)
    {
        string res = string.Empty;
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            res = Application.dataPath + "/StreamingAssets/" + fileName;
        }
        else
        {
            res = Application.persistentDataPath + "/" + fileName;
        }
        if (isAddFile)
        {
            res = "file://" + res;
        }
        return res;
    }

    /// <summary>
    /// For example "ui/login" maps to "ui/login.assetbundle".
    /// </summary>
    public string getBundlePath(string path)
    {
        return (path + ".assetbundle");
    }
}
