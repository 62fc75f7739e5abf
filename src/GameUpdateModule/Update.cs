/*
 * Wires a resource-update module to the game. Controller creates an UpdateProcessor and fills an
 * UpdateInterface with default delegates for starting coroutines, naming the version files, giving
 * the server directory, loading and saving JSON, parsing bytes and saving bundles. CheckUpdate and
 * BeginUpdate store the caller's callbacks in that interface and then call processor.Go.
 * UpdateProgress is the counter snapshot GetProgress returns, and ResVerInfo holds per-resource
 * version, size and hash keyed by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Common;

namespace GameUpdateModule
{
    /// <summary>
    /// Returned by Controller.GetProgress; every counter starts at zero and state starts at its
    /// enum's default value.
    /// </summary>
    public class UpdateProgress
    {
        public UpdateState state;
        /// <summary>
        /// 所有文件个数
        /// </summary>
        public int fileCount = 0;
        /// <summary>
        /// 当前文件个数
        /// </summary>
        public int fileCur = 0;
        /// <summary>
        /// 每个文件下载进度
        /// </summary>
        public float curFileProgress = 0;
        /// <summary>
        /// 下载总大小
        /// </summary>
        public int SizeCount = 0;
        /// <summary>
        /// 当前下载大小
        /// </summary>
        public int SizeCur = 0;
    }

    /// <summary>
    /// 游戏模块需要实现的接口
    /// </summary>
    public class UpdateInterface
    {
        /// <summary>
        /// Each field is a delegate the processor can call. defaultInit fills the first eight,
        /// while UpdateProgress, UpdateOver and CheckOver stay null until BeginUpdate or
        /// CheckUpdate sets them.
        /// </summary>
        public IStartCoroutine StartCoroutine;
        public IVersionFile    MajorVersionFile;
        public IVersionFile    MinorVersionFile;
        public IServerDir      ServerDir;
        public ILoadJsonFile   LoadJsonFile;
        public ISaveJsonFile   SaveJsonFile;
        public IBytesToJson    BytesToJson;
        public ISaveBundle     SaveBundle;
        public IUpdateProgress UpdateProgress;
        public IUpdateOver     UpdateOver;
        public ICheckOver      CheckOver;
    }

    //======================================================================
    //======================================================================
    //======================================================================
    /**
     *  Controller
     */
    public class Controller
    {
        private UpdateProcessor processor;

        private UpdateInterface _UI = new UpdateInterface();


        #region 构造函数
        public Controller()
        {
            // The processor is built before defaultInit runs, so it must not call through UI
            // inside its own constructor, because every delegate is still null at that point.
            processor = new UpdateProcessor(this);
            defaultInit();
        }
        #endregion


        public UpdateInterface UI { get { return _UI;} }

        void defaultInit()
        {
            UI.StartCoroutine   = _StartCoroutine;
            UI.MajorVersionFile = _MajorVersionFile;
            UI.MinorVersionFile = _MinorVersionFile;
            UI.ServerDir        = _ServerDir;

            UI.LoadJsonFile = Singleton<resLoad>.Instance.loadAccountInfo;
            UI.SaveJsonFile = Singleton<resLoad>.Instance.SaveJsonFile;
            UI.BytesToJson  = _BytesToJson;
            UI.SaveBundle   = Singleton<resLoad>.Instance.saveBundle;
        }

        /// <summary>
        /// Runs the routine on the first entry of UIRoot.list. Unity's bool conversion treats a
        /// destroyed object as false, so a destroyed root yields null instead of a coroutine.
        /// </summary>
        Coroutine _StartCoroutine(IEnumerator routine)
        {
            MonoBehaviour mono = UIRoot.list[0];
            if (mono)
            {
                return mono.StartCoroutine(routine);
            }
            else
            {
                return null;
            }
        }

        string _MajorVersionFile() { return "MajorVer.json"; }
        string _MinorVersionFile() { return "MinorVer.json"; }
        string _ServerDir() { return "http://www.gameres.example/game_res/bundle/android/"; }

        /// <summary>
        /// Decodes with the game's text encoding before parsing, so version JSON must be stored in
        /// that same encoding.
        /// </summary>
        LitJson.JsonData _BytesToJson(byte[] bytes)
        {
            string str = Common.COM.GameEncoding().GetString(bytes);
            return LitJson.JsonMapper.ToObject(str);
        }

        public void CheckUpdate(ICheckOver cbOver)
        {
            UI.CheckOver = cbOver;
            // CheckUpdate passes true and BeginUpdate passes false to the same Go call, so that
            // flag alone tells the processor which request it got.
            processor.Go(true);
        }

        public void BeginUpdate(IUpdateOver cbOver, IUpdateProgress cbProgress = null)
        {
            // A later BeginUpdate overwrites the callbacks stored by an earlier one; without a
            // progress callback, null is stored.
            UI.UpdateProgress = cbProgress;
            UI.UpdateOver     = cbOver;
            processor.Go(false);
        }
        
        public UpdateProgress GetProgress() { return processor.GetProgress(); }
    }

    public class versionInfo
    {
        public int versionId;
        public int bundleSize;
        public string bundleHash;
    }
    /// <summary>
    /// 版本信息类,记录资源服务器最新的资
    /// </summary>
    public class ResVerInfo
    {
        public Dictionary<string, versionInfo> lsResInfo = new Dictionary<string, versionInfo>();
        /// <summary>
        /// -1 marks a version that has not been read yet.
        /// </summary>
        public int ApkVer = -1;
        public int ResVer = -1;
    }
}
