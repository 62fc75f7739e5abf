/*
 * Drives a check-or-update cycle for downloadable resource bundles. Go loads the local major
 * (apkVer/resVer) and minor (per-bundle version and size) files, then downloads the server's major
 * file and, in its callback, the server's minor file. Once both are parsed, _Check only reports
 * how many bundles and bytes are newer, while _Update starts a coroutine that downloads, verifies,
 * saves and records each newer bundle. The callbacks must chain in this order because the minor
 * callback reads the major JSON kept by the first. The state and res* counters are shared with
 * GetProgress so the UI can follow each phase.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

namespace GameUpdateModule
{
    public class UpdateProcessor
    {
        /// <summary>
        /// Supplies the UI object that hosts coroutines, resolves file paths, loads and saves JSON,
        /// and receives the result callbacks.
        /// </summary>
        Controller con;
        /// <summary>
        /// Go fills viLocal from disk, and the download loop patches it bundle by bundle; viSvr is
        /// replaced whenever the server minor file arrives.
        /// </summary>
        ResVerInfo viLocal = new ResVerInfo();
        ResVerInfo viSvr = new ResVerInfo();
        /// <summary>
        /// GetProgress reports file and size figures only while this is UpdateResFile or
        /// SaveResFile.
        /// </summary>
        UpdateState state;
        /// <summary>
        /// Holds the server major JSON between the two chained downloads so cbDownloadSvrMinorVer
        /// can combine it with the minor file.
        /// </summary>
        JsonData jdSvrMajorVer;

        /// <summary>
        /// Progress counters for a running update: total and finished bytes, bundle count, the
        /// 1-based index of the current bundle, and that bundle's expected size.
        /// </summary>
        int resSizeTotal = 0;
        int resSizeFinish = 0;
        int resCount = 0;
        int resIndex = 0;
        int resSize = 0;
        /// <summary>
        /// GetProgress reads this request's fractional progress while a bundle is in flight.
        /// </summary>
        WWW wwwBundle;

        /// <summary>
        /// Set by Go; decides whether the server-version callback ends in _Check or _Update.
        /// </summary>
        bool isCheckRes;

        public UpdateProcessor(Controller controller)
        {
            con = controller;
        }

        #region -----Private-------
        /// <summary>
        /// The download runs on con.UI because this class is not a MonoBehaviour and cannot start
        /// coroutines itself.
        /// </summary>
        void downFile(string relativePath, TOnDownloadOver cb, params object[] _params)
        {
            var rst = (IEnumerator)_downFile(relativePath, cb, _params);
            con.UI.StartCoroutine(rst);
        }

        /// <summary>
        /// cb is always called once the request ends, even after an error is logged, so each
        /// callback decides from the bytes alone what counts as failure.
        /// </summary>
        IEnumerator _downFile(string relativePath, TOnDownloadOver cb, params object[] _params)
        {
            string url = con.UI.ServerDir() + relativePath;
            using (WWW www = new WWW(url))
            {
                while (!www.isDone)
                {
                    yield return www;
                }
                if (www.error != null)
                {
                    Debug.LogError("****WWW下载文件发生严重错误:" + www.error + "[UpdateProcessor::_downFile]");
                }
                if (cb != null) { cb(www.bytes, relativePath, _params); }
            }
        }

        void downFile_Json(string relativePath, TOnDownloadOver_Json cb)
        {
            // The typed callback travels through the params array, and downFile_Json_cb unpacks it
            // from _params[0].
            downFile(relativePath, downFile_Json_cb, cb);
        }

        void downFile_Json_cb(byte[] bytes, string relativePath, params object[] _params)
        {
            JsonData jsonData = null;
            // Parse errors are swallowed, so a missing, empty or malformed file reaches the
            // callback as null JSON rather than as an exception.
            if (bytes != null && bytes.Length > 0)
            {
                try
                {
                    jsonData = con.UI.BytesToJson(bytes);
                }
                catch
                {
                }
            }
            TOnDownloadOver_Json cb = (TOnDownloadOver_Json)_params[0];
            if (cb != null) { cb(jsonData, relativePath); }
        }

        void downFile_Save(string relativePath, TOnDownloadOver_Save cb)
        {
            downFile(relativePath, downFile_Save_cb, cb);
        }

        void downFile_Save_cb(byte[] bytes, string relativePath, params object[] _params)
        {
            TOnDownloadOver_Save cb = (TOnDownloadOver_Save)_params[0];
            // Null or empty bytes report false without writing anything.
            if (bytes == null)
            {
                if (cb != null) { cb(false, relativePath); }
            }
            else if (bytes.Length == 0)
            {
                if (cb != null) { cb(false, relativePath); }
            }
            else
            {
                // The path check runs first, so a path it rejects never reaches SaveBundle.
                bool isFinish = staysInBundleDir(relativePath) && con.UI.SaveBundle(bytes, relativePath);
                if (cb != null) { cb(isFinish, relativePath); }
            }
        }

        //系列化版本信息
        ResVerInfo loadVerInfo(JsonData jdMajor, JsonData jdMinor)
        {
            // A missing file or a parse error is only logged, and the returned object keeps
            // ResVerInfo's defaults for that part; _Check and _Update then compare those values.
            ResVerInfo vi = new ResVerInfo();
            try
            {
                if (jdMajor != null)
                {
                    // A missing or non-int key throws into the catch below, which also skips
                    // parsing the minor file.
                    vi.ApkVer = (int)jdMajor["apkVer"];
                    vi.ResVer = (int)jdMajor["resVer"];
                }
                else
                {
                    Debug.LogError("*****发生严重错误,版本文件不存在:[UpdateProcessor::jdMajor]");
                }

                if (jdMinor != null)
                {
                    vi.lsResInfo.Clear();
                    // Round-trips through a JSON string so LitJson can map the tree onto the typed
                    // dictionary keyed by bundle path.
                    string data = JsonMapper.ToJson(jdMinor);
                    vi.lsResInfo = JsonMapper.ToObject<Dictionary<string, versionInfo>>(data);
                }
                else
                {
                    Debug.LogError("*****发生严重错误,版本文件不存在:[UpdateProcessor::jdMinor]");
                }
            }
            catch
            {
                Debug.LogError("*****发生严重错误,解析版本文件失败:[UpdateProcessor::loadVerInfo]");
            }

            return vi;
        }

        /// <summary>
        /// Failures are ignored silently, so a write error leaves the previous major file in place.
        /// </summary>
        void saveMajorVerInfo(ResVerInfo vi)
        {
            JsonData txt = new JsonData();
            try
            {
                txt["apkVer"] = vi.ApkVer;
                txt["resVer"] = vi.ResVer;
                con.UI.SaveJsonFile(txt, con.UI.MajorVersionFile());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rewrites the whole per-bundle table, and runs after every saved bundle so finished
        /// downloads stay recorded even if later ones fail.
        /// </summary>
        void saveMinorVerInfo(ResVerInfo vi)
        {
            string data = JsonMapper.ToJson(vi.lsResInfo);
            JsonData txt = JsonMapper.ToObject(data);
            try
            {
                con.UI.SaveJsonFile(txt, con.UI.MinorVersionFile());
            }
            catch
            {
            }
        }
        void NotifyUpdateProgress()
        {
            if (con.UI.UpdateProgress != null) { con.UI.UpdateProgress(GetProgress()); }
        }

        /// <summary>
        /// Rejects empty paths, rooted paths and any '..' segment before bundle data is written;
        /// "ui/a.bundle" passes, while "../x" and "a/../../x" fail, and characters that Path
        /// refuses fail through the caught ArgumentException.
        /// </summary>
        static bool staysInBundleDir(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath)) { return false; }
            try
            {
                if (Path.IsPathRooted(relativePath)) { return false; }
            }
            catch (System.ArgumentException)
            {
                return false;
            }
            foreach (string part in relativePath.Split('/', '\\'))
            {
                if (part == "..") { return false; }
            }
            return true;
        }
        #endregion


        #region ----Check----

        void cbDownloadSvrMajorVer(JsonData jd, string relativePath)
        {
            // The major JSON may be null here; loadVerInfo logs that case once the minor file has
            // also arrived.
            jdSvrMajorVer = jd;
            downFile_Json(con.UI.MinorVersionFile(), cbDownloadSvrMinorVer);
        }

        void cbDownloadSvrMinorVer(JsonData jd, string relativePath)
        {
            viSvr = loadVerInfo(jdSvrMajorVer, jd);
            if (isCheckRes)
            {
                _Check();
            }
            else
            {
                _Update();
            }
        }

        /// <summary>
        /// 计算需要更新的资源的路径
        /// </summary>
        /// <returns></returns>
        List<string> getUpdatePath(ResVerInfo rvi)
        {
            // Lists server bundles whose versionId is above the local one, and a bundle missing
            // locally counts as version 0. Example: server {a:3, b:1} against local {a:3} gives
            // [b]. Bundles that exist only locally are ignored.
            List<string> ls = new List<string>();
            if (viSvr.lsResInfo.Count > 0)
            {
                //有更新
                foreach (var item in viSvr.lsResInfo)
                {
                    string key = item.Key;
                    int svrId = item.Value.versionId;
                    int localId = 0;

                    if (viLocal.lsResInfo.ContainsKey(key))
                    {
                        localId = viLocal.lsResInfo[key].versionId;
                    }

                    if (svrId > localId)
                    {
                        ls.Add(key);
                    }
                }
            }
            return ls;
        }
        #endregion

        #region -----Check and Update-----
        /// <summary>
        /// Reports without downloading. Server apkVer and resVer both at -1 are treated as a failed
        /// fetch, and a newer apkVer outranks bundle updates unless the local apkVer is -1. For
        /// bundles, size is the sum of the changed bundleSize values; bundles of 100, 200 and 50
        /// report count 3 and size 350.
        /// </summary>
        void _Check()
        {
            if (viSvr.ApkVer == -1 && viSvr.ResVer == -1)
            {
                state = UpdateState.Idle;
                con.UI.CheckOver(CheckResult.DownSvrVerFail, 0, 0);//下载最新版本文件失败
                return;
            }
            //比对版本
            if (viLocal.ApkVer < viSvr.ApkVer && viLocal.ApkVer != -1)
            {
                con.UI.CheckOver(CheckResult.NewApk, 0, 0);
            }
            else if (viLocal.ResVer < viSvr.ResVer)
            {
                int count = 0;
                int size = 0;

                List<string> path = getUpdatePath(viSvr);

                // The server resVer can be higher while no single bundle is newer, and that case
                // is reported as finished.
                if (path.Count == 0)
                {
                    con.UI.CheckOver(CheckResult.Finish, 0, 0);
                    return;
                }

                count = path.Count;
                for (int i = 0; i < count; i++)
                {
                    size += viSvr.lsResInfo[path[i]].bundleSize;
                }
                con.UI.CheckOver(CheckResult.NewBundle, count, size);
            }
            else
            {
                //没有更新
                con.UI.CheckOver(CheckResult.Finish, 0, 0);
            }
        }

        /// <summary>
        /// Uses the same decision order as _Check, but the bundle branch ends by launching the
        /// download coroutine, which calls UpdateOver itself.
        /// </summary>
        void _Update()
        {
            if (viSvr.ApkVer == -1 && viSvr.ResVer == -1)
            {
                state = UpdateState.Idle;
                con.UI.UpdateOver(UpdateResult.DownSvrVerFail, null);//下载最新版本文件失败
                return;
            }

            //比对版本
            if (viLocal.ApkVer < viSvr.ApkVer && viLocal.ApkVer != -1)
            {
                state = UpdateState.Idle;
                con.UI.UpdateOver(UpdateResult.NewApk, null);
            }
            else if (viLocal.ResVer < viSvr.ResVer)
            {
                #region ---循环比对资源依赖图---
                state = UpdateState.GetSvrResSize;
                NotifyUpdateProgress();
                // 遍历资源版本:得到需要更新的资源集合
                Dictionary<string, int> lsDownload = new Dictionary<string, int>();
                resSizeTotal = 0;
                lsDownload.Clear();
                List<string> path = getUpdatePath(viSvr);

                if (path.Count == 0)
                {
                    state = UpdateState.Idle;
                    con.UI.UpdateOver(UpdateResult.Finish, null);
                    return;
                }

                for (int i = 0; i < path.Count; i++)
                {
                    int size = viSvr.lsResInfo[path[i]].bundleSize;
                    resSizeTotal += size;
                    lsDownload.Add(path[i], size);
                }

                // Set before the coroutine starts so the first progress report already carries the
                // file count.
                resCount = lsDownload.Count;
                con.UI.StartCoroutine(_downloadBundles(lsDownload));
                #endregion
            }
            else
            {
                //没有更新
                state = UpdateState.Idle;
                con.UI.UpdateOver(UpdateResult.Finish, null);
            }
        }

        /// <summary>
        /// Downloads bundles one at a time and stops at the first failure. Bundles saved before
        /// that keep their new version in the local minor file, but the major file takes the
        /// server's versions only after every bundle succeeds. On the next run resVer is therefore
        /// still behind, and the diff covers just the rest.
        /// </summary>
        IEnumerator _downloadBundles(Dictionary<string, int> list)
        {
            // Yields once so the downloads begin on a later frame than the _Update call.
            yield return 0;
            UpdateResult ur = UpdateResult.Finish;
            string error = null;
            this.resIndex = 0;
            resSizeFinish = 0;
            foreach (var ResItem in list)
            {
                // Incremented before the download so fileCur is 1-based in progress reports.
                resIndex++;
                string resName = ResItem.Key;
                versionInfo resVer = viSvr.lsResInfo[resName];
                resSize = ResItem.Value;
                state = UpdateState.UpdateResFile;
                using (wwwBundle = new WWW(con.UI.ServerDir() + resName))
                {
                    NotifyUpdateProgress();
                    while (!wwwBundle.isDone) { NotifyUpdateProgress(); yield return null; }
                    NotifyUpdateProgress();
                    if (wwwBundle.bytes.Length <= 0)
                    {
                        error = resName + ",size = 0";
                        ur = UpdateResult.DownBundleFail;
                        break;
                    }
                    // A body whose length differs from the server's bundleSize is rejected before
                    // it is saved.
                    if (resSize != wwwBundle.bytes.Length)
                    {
                        error = resName + "size:" + resSize + "!=" + wwwBundle.bytes.Length;
                        ur = UpdateResult.DownBundleFail;
                        break;
                    }
                    // Counted before saving, so SizeCur already includes this bundle during
                    // SaveResFile.
                    resSizeFinish += resSize;

                    // 保存到filePath下的相对应的目录
                    state = UpdateState.SaveResFile;
                    NotifyUpdateProgress();
                    if (!staysInBundleDir(resName) || !con.UI.SaveBundle(wwwBundle.bytes, resName))
                    {
                        ur = UpdateResult.SaveBundleFail;
                        break;
                    }
                }

                //更新本地版本号
                if (viLocal.lsResInfo.ContainsKey(resName))
                {
                    //有
                    viLocal.lsResInfo[resName] = resVer;
                }
                else
                {
                    //无
                    viLocal.lsResInfo.Add(resName, resVer);
                }
                // Reached only after a successful save, because every failure breaks out of the
                // loop first.
                saveMinorVerInfo(viLocal);
            }

            //更新本机版本信息
            if (ur == UpdateResult.Finish)
            {
                saveMajorVerInfo(viSvr);
            }
            state = UpdateState.Idle;
            con.UI.UpdateOver(ur, error);
        }
        #endregion

        #region -----Public------
        /// <summary>
        /// Builds a fresh snapshot, with every figure zero outside the download and save phases.
        /// While downloading, SizeCur adds the finished part of the current bundle: 1000 finished
        /// bytes plus a 400-byte bundle at progress 0.5 gives 1200.
        /// </summary>
        public UpdateProgress GetProgress()
        {
            UpdateProgress po = new UpdateProgress();
            po.state = state;
            switch (state)
            {
                case UpdateState.UpdateResFile:
                case UpdateState.SaveResFile:
                    po.fileCount = resCount;
                    po.fileCur = resIndex;
                    // wwwBundle is assigned only in the download loop, which is the only place
                    // these two states are set.
                    po.curFileProgress = wwwBundle.progress;
                    po.SizeCount = resSizeTotal;
                    int sizeCur = resSizeFinish;
                    if (state == UpdateState.UpdateResFile)
                    {
                        sizeCur += (int)(wwwBundle.progress * resSize);
                    }
                    po.SizeCur = sizeCur;
                    break;
                default:
                    po.fileCount = 0;
                    po.fileCur = 0;
                    po.curFileProgress = 0;
                    po.SizeCount = 0;
                    po.SizeCur = 0;
                    break;
            }
            return po;
        }

        /// <summary>
        /// With isCheck true the run ends in CheckOver; with false it may download and ends in
        /// UpdateOver. Local files are read synchronously, and the server fetch continues through
        /// the callbacks.
        /// </summary>
        public void Go(bool isCheck)
        {
            isCheckRes = isCheck;
            state = UpdateState.chkLocalVer;
            NotifyUpdateProgress();
            // 加载本机版本文件
            JsonData major = con.UI.LoadJsonFile(con.UI.MajorVersionFile());
            JsonData minor = con.UI.LoadJsonFile(con.UI.MinorVersionFile());
            // When a local file is absent, the matching viLocal fields keep the values left from
            // any earlier run.
            if (major != null)
            {
                viLocal.ApkVer = (int)major["apkVer"];
                viLocal.ResVer = (int)major["resVer"];
            }
            if (minor != null)
            {
                viLocal.lsResInfo = JsonMapper.ToObject<Dictionary<string, versionInfo>>(JsonMapper.ToJson(minor));
            }
            //加载服务器最新版本文件
            state = UpdateState.ChkSvrVer;
            NotifyUpdateProgress();
            downFile_Json(con.UI.MajorVersionFile(), cbDownloadSvrMajorVer);
        }
        #endregion
    }
}
