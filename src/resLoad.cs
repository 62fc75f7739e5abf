/*
 * Loads assets by path and hands them to callbacks one frame later. In the Windows or macOS editor
 * it uses Resources.Load. On other platforms it lowercases the path, fetches the matching bundle
 * through bundleMgr and loads one asset from it, preferring a prefab. The JSON helpers build on
 * loadRes and parse with LitJson, and the save helpers write bytes under the persistent path and
 * report success as a bool.
 */
using Common;
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class resLoad : Singleton<resLoad>
{
    /// <summary>
    /// Waits one frame before calling back, so editor loads and cached bundles, which bundleMgr
    /// answers synchronously, still reach the caller later.
    /// </summary>
    private IEnumerator moniMonbel<T>(T t, Action<T, object> cb, object parem) where T : UnityEngine.Object
    {
        yield return null;
        cb(t, parem);
    }

    private IEnumerator moniMonbel(UnityEngine.Object t, Action<UnityEngine.Object> cb)
    {
        yield return null;
        cb(t);
    }

    public void loadResAsync<T>(string path, object parem, Action<T, object> cb_loadFinished) where T : UnityEngine.Object
    {
        RuntimePlatform platform = Application.platform;
        if ((platform == RuntimePlatform.WindowsEditor) || (platform == RuntimePlatform.OSXEditor))
        {
            T loadParam = Resources.Load<T>(path);
            DDOLSingleton<comStart>.Instance.StartCoroutine(this.moniMonbel<T>(loadParam, cb_loadFinished, parem));
        }
        else
        {
            path = path.ToLower();
            Singleton<bundleMgr>.Instance.getBundle(Singleton<resPathMgr>.Instance.getBundlePath(path), parem, delegate (AssetBundle ab, object p)
            {
                if (ab == null)
                {
                    cb_loadFinished(null, p);
                }
                else
                {
                    // The asset has to be loaded here, inside the bundle callback, because
                    // bundleMgr unloads uncached bundles as soon as its callbacks return.
                    string name = null;
                    string[] assetNames = ab.GetAllAssetNames();
                    // With several assets the first .prefab wins, and name stays null if there is
                    // none; a lone asset is used whatever its type.
                    if (assetNames.Length > 1)
                    {
                        for (int k = 0; k < assetNames.Length; k++)
                        {
                            if (Path.GetExtension(assetNames[k]) == ".prefab")
                            {
                                name = assetNames[k];
                                break;
                            }
                        }
                    }
                    else
                    {
                        name = assetNames[0];
                    }
                    T t = null;
                    // For a prefab, the result is the T component on its root GameObject; any
                    // other asset is loaded directly as T.
                    if (Path.GetExtension(name) == ".prefab")
                    {
                        GameObject obj = ab.LoadAsset<GameObject>(name);
                        t = obj.GetComponent<T>();
                    }
                    else
                    {
                        t = ab.LoadAsset<T>(name);
                    }
                    DDOLSingleton<comStart>.Instance.StartCoroutine(this.moniMonbel<T>(t, cb_loadFinished, p));
                }
            });
        }
    }

    public void loadResAsync<T>(string path, Action<T, object> cb_loadFinished) where T : UnityEngine.Object
    {
        this.loadResAsync<T>(path, null, cb_loadFinished);
    }

    public void loadRes<T>(string path, Action<T> cb_loadFinished) where T : UnityEngine.Object
    {
        // The 'as' cast means an asset of another type arrives as null.
        this.loadRes(path, o => cb_loadFinished(o as T));
    }

    public void loadRes(string path, Action<UnityEngine.Object> cb_loadFinished)
    {
        RuntimePlatform platform = Application.platform;
        if ((platform == RuntimePlatform.WindowsEditor) || (platform == RuntimePlatform.OSXEditor))
        {
            UnityEngine.Object t = Resources.Load(path);
            DDOLSingleton<comStart>.Instance.StartCoroutine(this.moniMonbel(t, cb_loadFinished));
        }
        else
        {
            path = path.ToLower();
            Singleton<bundleMgr>.Instance.getBundle(Singleton<resPathMgr>.Instance.getBundlePath(path), null, delegate (AssetBundle ab, object p)
            {
                if (ab == null)
                {
                    // Unlike the generic overload, a missing bundle here is also reported one
                    // frame later.
                    DDOLSingleton<comStart>.Instance.StartCoroutine(this.moniMonbel(null, cb_loadFinished));
                    return;
                }
                string name = null;
                string[] assetNames = ab.GetAllAssetNames();
                if (assetNames.Length > 1)
                {
                    for (int k = 0; k < assetNames.Length; k++)
                    {
                        if (Path.GetExtension(assetNames[k]) == ".prefab")
                        {
                            name = assetNames[k];
                            break;
                        }
                    }
                }
                else
                {
                    name = assetNames[0];
                }
                DDOLSingleton<comStart>.Instance.StartCoroutine(this.moniMonbel(ab.LoadAsset(name), cb_loadFinished));
            });
        }
    }

    /// <summary>
    /// Uses the loaded object's ToString as the JSON text, and drops a leading U+FEFF byte-order
    /// mark before parsing. A failed load or a parse error gives null.
    /// </summary>
    public void LoadJsonFile(string filename, Action<LitJson.JsonData> cb)
    {
        LitJson.JsonData jsonData = null;
        this.loadRes(filename, delegate (UnityEngine.Object ot)
        {
            if (ot == null)
            {
                Debug.Log("******************************************文件" + filename + "加载失败********************************************");
            }
            string text = (ot == null) ? null : ot.ToString();
            if (text != null)
            {
                if (text.Length == 0)
                {
                    cb(null);
                }
                else
                {
                    if (text[0] == '\uFEFF')
                    {
                        text = text.Remove(0, 1);
                    }
                    try
                    {
                        jsonData = LitJson.JsonMapper.ToObject(text);
                    }
                    catch
                    {
                        jsonData = null;
                    }
                }
            }
            cb(jsonData);
        });
    }

    /// <summary>
    /// Encodes the JSON with the game's encoding and writes it through the stream overload of
    /// SaveFile.
    /// </summary>
    public bool SaveJsonFile(LitJson.JsonData jd, string filename)
    {
        bool flag = false;
        string json = jd.ToJson();
        using (MemoryStream memoryStream = new MemoryStream())
        {
            memoryStream.Write(COM.GameEncoding().GetBytes(json), 0, COM.GameEncoding().GetByteCount(json));
            flag = this.SaveFile(memoryStream, filename);
        }
        return flag;
    }

    public LitJson.JsonData loadAccountInfo(string filename)
    {
        LitJson.JsonData info = null;
        string filePath = Singleton<resPathMgr>.Instance.GetPersistentFilePath(filename, true);
        string json_text = string.Empty;
        using (WWW www = new WWW(filePath))
        {
            while (!www.isDone)
            {
            }
            json_text = www.text;
        }
        if (json_text != null)
        {
            if (json_text.Length == 0)
            {
                return null;
            }
            if (json_text[0] == '\uFEFF')
            {
                json_text = json_text.Remove(0, 1);
            }
            try
            {
                info = LitJson.JsonMapper.ToObject(json_text);
            }
            catch
            {
                info = null;
            }
        }
        return info;
    }

    public string bytesToString(byte[] bytes)
    {
        return COM.GameEncoding().GetString(bytes);
    }

    public bool saveBundle(byte[] bytes, string filename)
    {
        return this.SaveFile(bytes, filename);
    }

    /// <summary>
    /// Creates only the directory part of a file path; GetDirectoryName drops the file name.
    /// </summary>
    private static void CreateAbsDir(string path)
    {
        path = Path.GetDirectoryName(path);
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    private bool SaveFile(byte[] bytes, string filename)
    {
        bool result;
        try
        {
            string text = Singleton<resPathMgr>.Instance.GetPersistentFilePath(filename, false);
            CreateAbsDir(text);
            File.WriteAllBytes(text, bytes);
            result = true;
        }
        catch
        {
            result = false;
        }
        return result;
    }

    private bool SaveFile(Stream stream, string filename)
    {
        bool result;
        try
        {
            // Rewinds first, because the caller has just written to the stream and left its
            // position at the end.
            stream.Seek(0L, SeekOrigin.Begin);
            byte[] array = new byte[stream.Length];
            stream.Read(array, 0, array.Length);
            // The inner save's result is returned, so this reports true only when the file was
            // written.
            result = this.SaveFile(array, filename);
        }
        catch
        {
            result = false;
        }
        return result;
    }
}
