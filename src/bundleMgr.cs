/*
 * Loads asset bundles from the persistent path once per path and shares each result with every
 * caller waiting on it. getBundle answers at once from one of two caches, joins a load already in
 * progress, or starts a coroutine. That coroutine downloads the bundle, decides whether to cache
 * it and then runs every queued callback. Bundles listed in _lsBundle or in the monster path table
 * stay cached, and any other bundle is unloaded right after its callbacks, so callers must take
 * assets out inside the callback.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bundleMgr : Singleton<bundleMgr>
{
    /// <summary>
    /// Paths being loaded, each with the callbacks waiting for it; an entry is added when a load
    /// starts and removed after its callbacks run.
    /// </summary>
    private Dictionary<string, List<CBINFO>> _dLoadingBundle = new Dictionary<string, List<CBINFO>>();
    /// <summary>
    /// Paths whose bundles checkSave keeps in _dBundle, so a path must be added before its load
    /// finishes.
    /// </summary>
    private List<string> _lsBundle = new List<string>();
    private Dictionary<string, AssetBundle> _dBundle = new Dictionary<string, AssetBundle>();
    private Dictionary<string, AssetBundle> _monsterBundlerDic = new Dictionary<string, AssetBundle>();

    private void preLoadBack()
    {
        this._lsBundle.Add("prefab/object/20001.assetbundle");
        this._lsBundle.Add("prefab/object/20002.assetbundle");
        this._lsBundle.Add("prefab/object/20003.assetbundle");
        this._lsBundle.Add("prefab/object/20004.assetbundle");
        this._lsBundle.Add("prefab/object/20001_10311.assetbundle");
        this._lsBundle.Add("prefab/object/20002_10321.assetbundle");
        this._lsBundle.Add("prefab/object/20004_10341.assetbundle");
        for (int i = 0; i < this._lsBundle.Count; i++)
        {
            this.getBundle(this._lsBundle[i], null, delegate (AssetBundle ab, object p)
            {
            });
        }
    }

    /// <summary>
    /// Calls cb once, after every path in _lsBundle has reported back. Failed loads count too,
    /// since their callbacks receive null. cb is then cleared so later callbacks do nothing, and
    /// preLoadBack queues the second set.
    /// </summary>
    public void preLoadBundle(Action cb)
    {
        this._lsBundle.Add("prefab/ui/waiting/ui_waiting.assetbundle");
        this._lsBundle.Add("prefab/ui/loading/ui_loading_panel.assetbundle");
        this._lsBundle.Add("prefab/ui/msgbox/ui_msgbox.assetbundle");
        this._lsBundle.Add("share/atlas/ui_shared.assetbundle");
        this._lsBundle.Add("bigbg/login/bg_login.assetbundle");
        this._lsBundle.Add("bigbg/login/logo.assetbundle");
        int loadCount = 0;
        for (int i = 0; i < this._lsBundle.Count; i++)
        {
            this.getBundle(this._lsBundle[i], null, delegate (AssetBundle ab, object p)
            {
                if (cb != null)
                {
                    loadCount++;
                    if (loadCount >= this._lsBundle.Count)
                    {
                        cb();
                        cb = null;
                        this.preLoadBack();
                    }
                }
            });
        }
    }

    /// <summary>
    /// For a cached bundle cb runs synchronously inside this call; for a new or pending load it
    /// runs later from the coroutine.
    /// </summary>
    public void getBundle(string path, object parem, Action<AssetBundle, object> cb)
    {
        if (this._dLoadingBundle.ContainsKey(path))
        {
            CBINFO info = new CBINFO();
            info.cb = cb;
            info.parem = parem;
            this._dLoadingBundle[path].Add(info);
        }
        else if (this._dBundle.ContainsKey(path))
        {
            cb(this._dBundle[path], parem);
        }
        else if (this._monsterBundlerDic.ContainsKey(path))
        {
            cb(this._monsterBundlerDic[path], parem);
        }
        else
        {
            CBINFO newInfo = new CBINFO();
            newInfo.cb = cb;
            newInfo.parem = parem;
            Dictionary<string, List<CBINFO>> _dLoadingBundle = this._dLoadingBundle;
            string key = path;
            List<CBINFO> lsInfo = new List<CBINFO>();
            lsInfo.Add(newInfo);
            _dLoadingBundle[key] = lsInfo;
            this.getBundleAsync(path, parem);
        }
    }

    private void getBundleAsync(string path, object parem)
    {
        DDOLSingleton<comStart>.Instance.StartCoroutine(this.loadBundleAsync(path, parem));
    }

    private IEnumerator loadBundleAsync(string path, object parem)
    {
        AssetBundle result = null;
        string loadPath = Singleton<resPathMgr>.Instance.GetPersistentFilePath(path, true);
        using (WWW www = new WWW(loadPath))
        {
            while (!www.isDone)
            {
                yield return null;
            }
            result = www.assetBundle;
        }
        bool isSave = this.checkSave(path, result);
        // Count is reread on each pass, so a callback that requests the same path again is
        // appended here and still runs in this loop.
        for (int i = 0; i < this._dLoadingBundle[path].Count; i++)
        {
            CBINFO cbinfo = this._dLoadingBundle[path][i];
            cbinfo.cb(result, cbinfo.parem);
        }
        this._dLoadingBundle.Remove(path);
        // Unload(false) frees the bundle but keeps the assets that the callbacks already loaded
        // from it.
        if (!isSave && result != null)
        {
            result.Unload(false);
        }
    }

    /// <summary>
    /// Null results are never cached, so a later request tries the load again.
    /// </summary>
    private bool checkSave(string path, AssetBundle ab)
    {
        if (ab == null)
        {
            return false;
        }
        if (this._lsBundle.Contains(path))
        {
            if (!this._dBundle.ContainsKey(path))
            {
                this._dBundle.Add(path, ab);
            }
            return true;
        }
        if (this.checkIsMonster(path))
        {
            if (!this._monsterBundlerDic.ContainsKey(path))
            {
                this._monsterBundlerDic.Add(path, ab);
            }
            return true;
        }
        return false;
    }

    private bool checkIsMonster(string path)
    {
        Dictionary<string, List<string>> monsterBunderPathDic = Singleton<GameData>.Instance._ldb.getMonsterBunderPathDic;
        foreach (KeyValuePair<string, List<string>> pair in monsterBunderPathDic)
        {
            if (pair.Value.Contains(path))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The chapter must be a key in the monster path table, or the indexer throws.
    /// </summary>
    public void ClearMonsterBundler(string chapter)
    {
        List<string> list = Singleton<GameData>.Instance._ldb.getMonsterBunderPathDic[chapter];
        for (int i = 0; i < list.Count; i++)
        {
            if (this._monsterBundlerDic.ContainsKey(list[i]))
            {
                this._monsterBundlerDic[list[i]].Unload(false);
                this._monsterBundlerDic.Remove(list[i]);
            }
        }
    }

    public struct CBINFO
    {
        public object parem;
        public Action<AssetBundle, object> cb;
    }
}
