/*
 * Result codes, state steps and callback delegates for checking and applying a resource update.
 * The update flow reports check and update outcomes and moves through states from Idle to saving
 * files. It reaches JSON loading, saving, downloading and coroutine start only through these
 * delegates.
 */
using System.Collections;
using UnityEngine;
using LitJson;

namespace GameUpdateModule
{
    public enum CheckResult
    {
        Finish = 0,
        NewApk,
        NewBundle,
        DownSvrVerFail,
        /// <summary>
        /// NoChange is an alias of Finish (0), so a no-change check and a finished one compare
        /// equal.
        /// </summary>
        NoChange = Finish,
    }

    public enum UpdateResult
    {
        Finish = 0,
        DownSvrVerFail,
        NewApk,
        DownBundleFail,
        SaveBundleFail,
        /// <summary>
        /// Sucess shares the value 0 with Finish.
        /// </summary>
        Sucess = Finish,
    }

    public enum UpdateState
    {
        Idle = 0,
        chkLocalVer,
        ChkSvrVer,
        GetSvrResSize,
        UpdateResFile,
        SaveResFile,
    }

    public delegate JsonData IBytesToJson(byte[] bytes);
    public delegate void ICheckOver(CheckResult result, int NewFileCount, int NewFileSize);
    public delegate JsonData ILoadJsonFile(string filename);
    public delegate bool ISaveBundle(byte[] bytes, string filename);
    public delegate bool ISaveJsonFile(JsonData jd, string filename);
    public delegate string IServerDir();
    public delegate Coroutine IStartCoroutine(IEnumerator routine);
    public delegate void IUpdateOver(UpdateResult result, string error);
    public delegate void IUpdateProgress(UpdateProgress progress);
    public delegate string IVersionFile();
    public delegate void TOnDownloadOver(byte[] bytes, string relativePath, params object[] _params);
    public delegate void TOnDownloadOver_Json(JsonData jd, string relativePath);
    public delegate void TOnDownloadOver_Save(bool result, string relativePath);
}
