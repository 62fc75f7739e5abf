/*
 * Runs the startup screen: it sets the screen, frame rate and touch options, puts a loaded font on
 * the message box label, registers remote push, cancels local notifications and then asks the
 * update controller whether resources changed. Depending on the result and the network type, it
 * goes straight to login, downloads bundles, or shows the box with a message and sets boxType,
 * which btnConfirm reads. While isUpdate is set, Update copies the controller's progress into the
 * download panel. intoLogin prepares local data and audio, then preloads bundles before it
 * switches to the login scene.
 */
using UnityEngine;
using Common;

public class gameStart : MonoBehaviour {

    Transform box;
    UILabel label;
    GameUpdateModule.Controller _cr = new GameUpdateModule.Controller();
    /// <summary>
    /// True only from the start of BeginUpdate until its callback runs; while true, Update polls
    /// and shows progress.
    /// </summary>
    bool isUpdate;
    /// <summary>
    /// Chooses what btnConfirm does: 0 opens a web page, 1 reruns updateBundle, and any other value
    /// quits.
    /// </summary>
    int boxType;
    RemotePush IOSrp = new RemotePush();

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 100;
        Input.multiTouchEnabled = false;

        // Expects the first UIRoot to have a child named box that carries a UILabel; the box is
        // shown only to report a message.
        box = UIRoot.list[0].transform.Find("box");
        label = box.GetComponent<UILabel>();

        Singleton<GameData>.Instance._font2 = Resources.Load<Font>("Default/2");
        label.trueTypeFont = Singleton<GameData>.Instance._font2;
        IOSrp.registerRemotePush();
        LocalNotify.Cancel();

        //检查更新资源
        _cr.CheckUpdate((GameUpdateModule.CheckResult cu, int ct, int sz) => {
            if (cu == GameUpdateModule.CheckResult.NoChange) {
                
                intoLogin();
            } else if (cu == GameUpdateModule.CheckResult.NewApk) {
                label.text = "客户端版本太低,请下载最新版本!";
                box.gameObject.SetActive(true);
            } else if (cu == GameUpdateModule.CheckResult.NewBundle) {
                // The download starts without asking only on a local area network; on carrier data
                // the size is shown first, and confirming goes to updateBundle through boxType 1.
                if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    boxType = 0;
                    updateBundle();
                }
                else if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                {
                    boxType = 1;
                    label.text = "当前为运营商网络，资源大小为" + sz + "是否继续!";
                        box.gameObject.SetActive(true);
                }
                else
                {
                    // With no network, confirming the box quits the application.
                    boxType = 2;
                    label.text = "当前无网络";
                    box.gameObject.SetActive(true);
                }
            } else {
                // Any other check result is treated as a failure that can be retried, so
                // confirming calls updateBundle.
                boxType = 1;
                label.text = "检查服务器版本失败,请重新尝试!";
                    box.gameObject.SetActive(true);
            }
        });
    }

    private void updateBundle()
    {
        //检查资源更新
        Singleton<DonwingMgr>.Instance.Show();
        // Set before BeginUpdate so that Update starts showing progress; every branch of the
        // callback clears it after the panel is hidden.
        isUpdate = true;
        _cr.BeginUpdate((GameUpdateModule.UpdateResult iu, string error) => {
            Singleton<DonwingMgr>.Instance.Hide();
            if (iu == GameUpdateModule.UpdateResult.Sucess) {
                isUpdate = false;
                intoLogin();

            } else if (iu == GameUpdateModule.UpdateResult.DownBundleFail) {
                isUpdate = false;
                boxType = 1;
                label.text = "下载资源文件失败:" + error;
                    box.gameObject.SetActive(true);
            } else if (iu == GameUpdateModule.UpdateResult.SaveBundleFail) {
                isUpdate = false;
                boxType = 1;
                label.text = "保存资源文件失败:" + error;
                    box.gameObject.SetActive(true);
            } else if (iu == GameUpdateModule.UpdateResult.NewApk) {
                isUpdate = false;
                // Unlike the same message in Start, this branch sets boxType to 0 itself, so
                // confirming opens the page.
                boxType = 0;
                label.text = "客户端版本太低,请下载最新版本!";
                    box.gameObject.SetActive(true);
            } else {
                isUpdate = false;
                boxType = 1;
                label.text = "检查服务器版本失败,请重新尝试!";
                    box.gameObject.SetActive(true);
            }
        }, null);
    }

    void Update()
    {
        //更新显示进度
        if (isUpdate) {
            GameUpdateModule.UpdateProgress p = _cr.GetProgress();
            if (p.state == GameUpdateModule.UpdateState.chkLocalVer) {
                Singleton<DonwingMgr>.Instance.SetContent("检查客户端版本号...");
            } else if (p.state == GameUpdateModule.UpdateState.ChkSvrVer) {
                Singleton<DonwingMgr>.Instance.SetContent("检查服务器版本号...");
            } else if (p.state == GameUpdateModule.UpdateState.GetSvrResSize) {
                Singleton<DonwingMgr>.Instance.SetContent("检查更新资源文件大小...");
            } else if (p.state == GameUpdateModule.UpdateState.SaveResFile) {
                // Each size is divided by 1000 twice to label it in M; for example, a SizeCount of
                // 5,000,000 shows as 5M.
                string strSizeAll = ((float)(p.SizeCount / 1000 / 1000)).ToString();
                string strSizeCur = ((float)(p.SizeCur / 1000 / 1000)).ToString();
                Singleton<DonwingMgr>.Instance.SetCurProgress(p.curFileProgress);
                Singleton<DonwingMgr>.Instance.SetTotalProgress(p.fileCur.ToString() + "/" + p.fileCount.ToString() + "   "
                + "(" + strSizeCur + "M/" + strSizeAll + "M" + ")");
                Singleton<DonwingMgr>.Instance.SetContent("保存资源文件中...");

            } else if (p.state == GameUpdateModule.UpdateState.UpdateResFile) {
                string strSizeAll = ((float)(p.SizeCount / 1000 / 1000)).ToString();
                string strSizeCur = ((float)(p.SizeCur / 1000 / 1000)).ToString();
                Singleton<DonwingMgr>.Instance.SetCurProgress(p.curFileProgress);
                Singleton<DonwingMgr>.Instance.SetTotalProgress(p.fileCur.ToString() + "/" + p.fileCount.ToString() + "   "
                + "(" + strSizeCur + "M/" + strSizeAll + "M" + ")");
                Singleton<DonwingMgr>.Instance.SetContent("更新资源文件中...");
            }
        }
        // The token is requested every frame until the account field is no longer null; it is
        // passed by ref so the call can fill it in place.
        if(Singleton<GameData>.Instance._account.remote_push_token == null)
        {
            IOSrp.getIOSRemotePushToken(ref Singleton<GameData>.Instance._account.remote_push_token);
        }
           
    }

    public void intoLogin()
    {
        Singleton<GameData>.Instance._ldb.initLdb();

        DDOLSingleton<AudioMgr>.Instance.Init();

        // Both switches start as true and keep that value unless getHistoryConfig changes them,
        // and only then are they applied to the audio manager that was just initialised.
        bool isMusicPlay = true, isEffectPlay = true;
        COM.getHistoryConfig(ref isMusicPlay, ref isEffectPlay);
        DDOLSingleton<AudioMgr>.Instance.SetIsMusicPlay(isMusicPlay);
        DDOLSingleton<AudioMgr>.Instance.SetIsEffectPlay(isEffectPlay);

        // The change to the newLogin scene waits until the bundle preload calls back.
        Singleton<bundleMgr>.Instance.preLoadBundle(delegate()
            {
                DDOLSingleton<changeScreen>.Instance.change<cg_newLogin>("newLogin", null);
            });
    }

    public void btnConfirm()
    {
        // A boxType of 0 is also the default, so the client-too-old box of the first check takes
        // this branch.
        if(boxType == 0)
        {
            Application.OpenURL("http://www.game-portal.example");
        }
        else if(boxType == 1)
        {
            updateBundle();
        }
        else
            Application.Quit();
    }
    /// <summary>
    /// Cancel quits in every case, whatever boxType holds.
    /// </summary>
    public void btnCancel()
    {
        Application.Quit();
    }
}
