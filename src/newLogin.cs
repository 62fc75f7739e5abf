/*
 * Runs the login scene: it downloads a notice text and a server-area list, lets the player pick an
 * area, and logs in by account, registration or guest login over HTTPS. It then opens a socket to
 * the chosen area and switches to role selection. Start calls getNoticeAndArea; cached data goes
 * straight to the login panel, while fresh downloads first play an intro movie and then the
 * notice. Each show* method opens one uiMgr panel and wires its callbacks to close it and open the
 * next, so every panel reads and writes the shared fields _act, _pwd and _selectArea.
 * parseAreaInfo is what fills _selectArea, which showLoginInit reads, and each login path stores
 * its token in GameData before intoSelectRole sends it to the game server.
 */
using UnityEngine;
using System.Collections;
using Common;
using System.Collections.Generic;
using System;

public class newLogin:MonoBehaviour
{
    /// <summary>
    /// Area used for login. It is set by parseAreaInfo (the last-used area name, else the last
    /// listed area) or by a click in the area panel. It is a struct assigned field by field, so
    /// until it is set its name is null.
    /// </summary>
    UI_SelArea_Panel.AreaInfo.areaInfo _selectArea;
    /// <summary>
    /// Account and password loaded from history in getNoticeAndArea and overwritten by the login
    /// panel or a successful registration before sendLogin reads them.
    /// </summary>
    string _act;
    string _pwd;
    /// <summary>
    /// Area name from history; parseAreaInfo only compares against it to preselect an area.
    /// </summary>
    string _lastAreaName;


	void Start () {
        // The callback gets true when both the notice and the area text were already cached in
        // GameData, and false when they have just been downloaded.
        getNoticeAndArea(delegate(bool b)
        {
            if (b)
            {
                //当选择了区服后，返回的仍然是true
                showLoginInit();
            }
            else
            {
                // The background texture loads on its own, so the movie can start before the
                // texture arrives.
                Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/login/mvBg", null, delegate(Texture te, object pa)
                {
                    UIRoot.list[0].transform.Find("MvBgPanel/mvBg").GetComponent<UITexture>().mainTexture = te;
                });
                UICamera.mainCamera.gameObject.AddComponent<MvPlay>().PlayMv(delegate
                {
                UnityEngine.GameObject mvTexture = UIRoot.list[0].transform.Find("MvBgPanel").gameObject;
                // Fades MvBgPanel to alpha 0 over 2.3 seconds, then opens the notice. The MvPlay
                // component is removed at once, not after the fade.
                TweenAlpha ta = TweenAlpha.Begin(mvTexture, 2.3f, 0f);
                ta.AddOnFinished(new EventDelegate(() => { showNotice(); }));
                Destroy(UICamera.mainCamera.gameObject.GetComponent<MvPlay>());
                });
            }
        });
	}
    public void setBg(Action finished)
    {
        // Three nested async loads (spine, background, logo); each starts inside the previous
        // callback, so finished runs only after all three are placed.
        Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/scene/loginspine", null, delegate(SpinePlugin sp2, object p2)
        {
            sp2 = Instantiate<SpinePlugin>(sp2);
            sp2.transform.parent = transform.Find("spine");
            sp2.transform.localPosition = new Vector3(-1.77f, 0.03f, 0);
            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/login/loginBg", null, delegate(Sprite sp, object p)
            {
                GameObject bg = transform.Find("bg").gameObject;
                bg.GetComponent<SpriteRenderer>().sprite = sp;
                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/login/logo", null, delegate(Sprite sp1, object p1)
                {
                    GameObject logo = transform.Find("logo").gameObject;
                    logo.GetComponent<SpriteRenderer>().sprite = sp1;
                    logo.transform.localPosition = new Vector3(0f, 1.59f, 0f);
                    finished();
                });
            });
        });
    }
    /// <summary>
    /// 首先检查是否能获得公告 然后检查是否为登录游戏 还是选择区服
    /// </summary>
    /// <param name="cb">公告弹框 true表示是选择区服 false是常规版本更新 显示公告</param>
    public void getNoticeAndArea(Action<bool> cb)
    {
        // History must be read before any parse so that _lastAreaName can preselect an area.
        getHistoryAccount(ref _act, ref _pwd, ref _lastAreaName);
        if (Singleton<GameData>.Instance._notice != null && Singleton<GameData>.Instance._areaInfo != null)
        {
            // The returned list is dropped; the call is made only because it sets _selectArea.
            parseAreaInfo(Singleton<GameData>.Instance._areaInfo);
            cb(true);
        }
        else
        {
            // The unbraced if covers only this one StartCoroutine. The notice and area downloads
            // run as parallel coroutines on comStart, and only the one that finishes second finds
            // the other value cached and calls cb(false).
            if(Singleton<GameData>.Instance._notice==null)
            DDOLSingleton<comStart>.Instance.StartCoroutine(getNotice(delegate(string notice)
            {
                // On a null notice, closing the box re-enters getNoticeAndArea, which downloads
                // again only what is still missing from GameData.
                if (notice == null)
                {
                    DDOLSingleton<UI_MsgBox>.Instance.NewBox("获取游戏公告失败...", delegate(UI_MsgBox box)
                    {
                        box.Close();
                        getNoticeAndArea(cb);
                    });
                }
                else
                {
                    if (Singleton<GameData>.Instance._areaInfo != null)
                    {
                        //第一次显示公告
                        cb(false);
                    }
                }
            }));//获取的通知放到缓存中 使用通知内容显示UI
            if (Singleton<GameData>.Instance._areaInfo == null)
                DDOLSingleton<comStart>.Instance.StartCoroutine(getAreaInfo(delegate(List<UI_SelArea_Panel.AreaInfo.areaInfo> lsArea)
                {
                    // An empty list (count missing or zero) is treated as a failed download and
                    // offers the same retry.
                    if (lsArea.Count == 0)
                    {
                        DDOLSingleton<UI_MsgBox>.Instance.NewBox("获取游戏区服信息失败...", delegate(UI_MsgBox box)
                        {
                            box.Close();
                            getNoticeAndArea(cb);
                        });
                    }
                    else
                    {
                        if (Singleton<GameData>.Instance._notice != null)
                        {
                            //第一次显示公告
                            cb(false);
                        }
                    }
                }));//获取的区服解析进来返回给客户端共客户端选择
        }
    }
    public void showNotice()
    {
        // Closing the notice always leads to the login panel.
        Singleton<uiMgr>.Instance.showUi<UI_Notice_Panel>(uiDefine.UI_TYPE.UI_NOTICE, delegate(_baseUi ui)
        {
            UI_Notice_Panel.NoticeInfo nInfo = new UI_Notice_Panel.NoticeInfo();
            nInfo.notice = Common.Singleton<GameData>.Instance._notice;
            nInfo.noticeClose = delegate
            {
                Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NOTICE);
                showLoginInit();
            };
            ui.initData(nInfo);
        });
    }
    public void showLoginInit()
    {
        Singleton<uiMgr>.Instance.showUi<UI_Login_Panel>(uiDefine.UI_TYPE.UI_LOGIN_INIT, delegate(_baseUi ui)
        {
            UI_Login_Panel.LOGIN_DATA Info2 = new UI_Login_Panel.LOGIN_DATA();
            Info2.useName = _act;
            // This is null if the area list has never been parsed.
            Info2.areaName = _selectArea.name;
            // The numeric status from the area text is cast directly to the panel's State enum, so
            // those values must line up with that enum.
            Info2.state = (UI_Login_Panel.State)_selectArea.status;
            // The start button logs in with whatever _act and _pwd currently hold.
            Info2.startGameClick = sendLogin;
            Info2.qucikLogin = sendQuickLogin;
            Info2.areaClick = delegate
            {
                Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_LOGIN_INIT);
                showArea();
            };
            Info2.registerloginClick = delegate
            {
                Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_LOGIN_INIT);
                showLogin();
            };
            ui.initData(Info2);
        });
    }
    public void showLogin()
    {
        Singleton<uiMgr>.Instance.showUi<UI_RegisterLogin_Panel>(uiDefine.UI_TYPE.UI_LOGIN, delegate(_baseUi ui)
        {
            UI_RegisterLogin_Panel.RegisterLoginInfo rl = new UI_RegisterLogin_Panel.RegisterLoginInfo();
            rl.userName = _act;
            rl.passWord = _pwd;
            rl.closeFunc = delegate
            {
                Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_LOGIN);
                showLoginInit();
            };
            rl.registerFunc = delegate
            {
                Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_LOGIN);
                showRegister();
            };
            // The login panel overwrites the stored credentials and then takes the same path as
            // the start button.
            rl.loginFunc = delegate(string act, string pwd)
            {
                _act = act; _pwd = pwd;
                sendLogin();
            };
            ui.initData(rl);

        });
    }
    public void showRegister()
    {
        Singleton<uiMgr>.Instance.showUi<UI_Register_Panel>(uiDefine.UI_TYPE.UI_REGISTER, delegate(_baseUi ui)
        {
            UI_Register_Panel.RegisterInfo regInfo = new UI_Register_Panel.RegisterInfo();
            regInfo._CloseFunc = delegate
            {
                Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_REGISTER);
                showLogin();
            };
            // A successful registration stores the new credentials and chains into sendLogin by
            // itself.
            regInfo._RegistFunc = delegate(string act, string pwd)
            {
                register(act, pwd);
            };
            ui.initData(regInfo);
        });
    }
    public void showArea()
    {
        Singleton<uiMgr>.Instance.showUi<UI_SelArea_Panel>(uiDefine.UI_TYPE.UI_SELAREA, delegate(_baseUi ui)
        {
            UI_SelArea_Panel.AreaInfo areaInfo = new UI_SelArea_Panel.AreaInfo();
            // Re-parsing the cached text also re-runs the preselection, so if the history area
            // name is in the list, _selectArea is reset to it before the next line reads it.
            areaInfo._lsArea = parseAreaInfo(Singleton<GameData>.Instance._areaInfo);
            areaInfo._oldArea=new List<UI_SelArea_Panel.AreaInfo.areaInfo>() { this._selectArea };
            areaInfo.CloseClick = delegate
            {
                Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SELAREA);
                showLoginInit();
            };
            areaInfo.areaItemClick = delegate(UI_SelArea_Panel.AreaInfo.areaInfo area)
            {
                this._selectArea = area;
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SELAREA);
                showLoginInit();
            };
            ui.initData(areaInfo);
        });
    }

    /// <summary>
    /// Thin wrappers that pass through to COM for the saved account, password and area name.
    /// </summary>
    void getHistoryAccount(ref string act, ref string pwd, ref string area)
    {
        COM.getHistoryAccount(ref act, ref pwd, ref area);
    }
    void setHistoryAccount(string act, string pwd, string area)
    {
        COM.setHistoryAccount(act, pwd, area);
    }

    void sendLogin()
    {
        // Form for the account login request; besides the credentials it carries the device id and
        // fixed platform and sku values.
        WWWForm form = new WWWForm();
        form.AddField("account", this._act);
        form.AddField("password", this._pwd);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("platform", 3);//平台ID：0 - 未知平台, 1 - Windows, 2 - IOS, 3 - Android
        form.AddField("sku", 1201);
        // Waiting indicator id 2 is closed in the reply callback; this class uses ids 0, 1, 2 and
        // 5 so that overlapping requests keep separate indicators.
        Singleton<showWaiting>.Instance.show(100, 2, (k) =>
        {
        });
        Singleton<httpsQuery>.Instance.query("https://www.game-host.example:8089/api/auth/user/login/", form, delegate(bool b, string s)
        {
            Singleton<showWaiting>.Instance.close(2);
            if (b)
            {
                string token;
                // parseLogin shows its own message box on failure, so this path has nothing more
                // to do.
                if ((token = parseLogin(s)) != null)
                {
                    Common.Singleton<GameData>.Instance._token = token;
                    // History is saved only after a token arrives, and with the area name, so the
                    // next launch preselects this area.
                    setHistoryAccount(_act, _pwd, _selectArea.name);
                    Common.Singleton<GameData>.Instance._account.areaId = _selectArea.areaId;
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox(dataDefine.ERROR.Login_SUCCESS);
                    // Moves on to role selection at once, without waiting for the success box to
                    // be dismissed.
                    intoSelectRole(this._selectArea);
                    PlayEffect.Play(EFFECT_TYPE.INGAME);
                }
            }
            else
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("连接服务器失败...");
            }
        });
    }
    /// <summary>
    /// Guest login sends no credentials, only the device id, platform and sku.
    /// </summary>
    void sendQuickLogin()
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("platform", 3);//平台ID：0 - 未知平台, 1 - Windows, 2 - IOS, 3 - Android
        form.AddField("sku", 1201);
        Singleton<showWaiting>.Instance.show(100, 2, (k) =>
        {
        });
        Singleton<httpsQuery>.Instance.query("https://www.game-host.example:8089/api/auth/user/quicklogin/", form, delegate(bool b, string s)
        {
            Singleton<showWaiting>.Instance.close(2);
            if (b)
            {
                string token;
                if ((token = parseLogin(s)) != null)
                {
                    Common.Singleton<GameData>.Instance._token = token;
                    // httpsQuery.destroy is called on success before the guest notice box opens.
                    Singleton<httpsQuery>.Instance.destroy();
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("登录成功,您目前游客登录,请尽快注册帐号!", delegate(UI_MsgBox x)
                    {
                        x.Close();
                        // Unlike sendLogin, role selection starts only after the player closes the
                        // guest notice.
                        intoSelectRole(this._selectArea);
                        PlayEffect.Play(EFFECT_TYPE.INGAME);
                    });
                }
                else
                {
                    // parseLogin has already shown why it failed; here the login panel is
                    // reopened.
                    showLoginInit();
                }
            }
            else
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("连接服务器失败...");
                showLoginInit();
            }
        });
    }
    /// <summary>
    /// Registration shows no waiting indicator, and a connection failure is only logged.
    /// </summary>
    void register(string act, string pwd)
    {
        WWWForm form = new WWWForm();
        form.AddField("account", act);
        form.AddField("password", pwd);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        Singleton<httpsQuery>.Instance.query("https://www.game-host.example:8089/api/auth/user/create/", form, delegate(bool b, string s)
        {
            if (b)
            {
                string token;
                // The token from the create reply is not used; the reply only confirms success,
                // and sendLogin later fetches the real token.
                if ((token = parseLogin(s)) != null)
                {
                    _act = act; _pwd = pwd;
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("帐号注册成功:" + act, delegate(UI_MsgBox x) { x.Close(); sendLogin(); });
                }
            }
            else
            {
                //连接服务器失败
                Debug.Log("连接服务器失败...");
            }
        });
    }
    /// <summary>
    /// 1、先进入服务器
    /// 2、成功就发送登录协议
    /// 3、登录成功进入选择角色界面
    /// </summary>
    void intoSelectRole(UI_SelArea_Panel.AreaInfo.areaInfo areaInfo)
    {
        // Closes all four login-flow panels, whichever of them is open.
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_LOGIN);
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_LOGIN_INIT);
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_REGISTER);
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SELAREA);
        Singleton<showWaiting>.Instance.show(100, 5, (k) =>
        {
        });
        // Connects the game socket to the area's ip and port; they are written to GameData even
        // when the connection fails.
        DDOLSingleton<socket>.Instance.connectServer(areaInfo.ip, areaInfo.port, delegate(bool b)
        {
            Common.Singleton<GameData>.Instance._ip = areaInfo.ip;
            Common.Singleton<GameData>.Instance._port = areaInfo.port;
            Singleton<showWaiting>.Instance.close(5);
            if (b == false)
            {
                DDOLSingleton<UI_MsgBox>.Instance.NewBox("连接游戏服务器失败!!!", delegate(UI_MsgBox x) { x.Close(); showLoginInit(); });
            }
            else
            {
                // Sends the stored token over the socket. fn_0x11_0x01 judges the reply, and on
                // success the loading screen is shown and the scene changes to selectRole.
                sendPack.AuthToken(Singleton<GameData>.Instance._token, Singleton<GameData>.Instance._account.remote_push_token, true, delegate
                (uint s, ParsePack p, deal_recv d)
                {
                    //切换场景
                    if (d.fn_0x11_0x01(p, s))
                    {
                        Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.LOADING, delegate
                        {
                            Common.DDOLSingleton<changeScreen>.Instance.change<cg_selectRole>("selectRole");
                        });
                    }
                    else
                        DDOLSingleton<UI_MsgBox>.Instance.NewBox("连接游戏服务器失败!!!", delegate(UI_MsgBox x) { x.Close(); showLoginInit(); });
                });
            }
        });
    }

    /// <summary>
    /// Returns the result field when the reply JSON has status 0 and errcode 0. An empty or null
    /// reply shows a maintenance box; a nonzero code shows the text from loginErrorToString. Any
    /// exception, such as bad JSON, a missing key or a non-int value, is swallowed and gives null
    /// with no message. Example: {"status":0,"errcode":0,"result":"t"} gives "t".
    /// </summary>
    string parseLogin(string data)
    {
        if (data == null || data == string.Empty)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("服务器维护中...");
            return null;
        }
        try
        {
            var json = LitJson.JsonMapper.ToObject(data);
            int status = ((int)json["status"]);
            int errcode = ((int)json["errcode"]);
            if (status == 0 && errcode == 0)
            {
                return json["result"].ToString();
            }
            else
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("登录失败:" + Common.Singleton<GameData>.Instance.loginErrorToString(errcode));
            }
        }
        catch
        {
        }
        return null;
    }
    /// <summary>
    /// Yields the WWW until it is done, caches its text in GameData (even if empty), closes
    /// indicator 0, and after the WWW is disposed passes the cached text to cb.
    /// </summary>
    IEnumerator getNotice(Action<string> cb)
    {
        using (WWW www =
        new WWW("http://www.game-host.example/game_res/notice.txt"))
        {
            Singleton<showWaiting>.Instance.show(10, 0, (k) =>
            {
            });
            while (true)
            {
                if (www.isDone) break;
                yield return www;
            }
            Singleton<GameData>.Instance._notice = www.text;
            Singleton<showWaiting>.Instance.close(0);
        }
        cb(Common.Singleton<GameData>.Instance._notice);
    }
    /// <summary>
    /// Same pattern as getNotice with indicator 1, except cb gets the parsed area list rather than
    /// the raw text.
    /// </summary>
    IEnumerator getAreaInfo(Action<List<UI_SelArea_Panel.AreaInfo.areaInfo>> cb)
    {
        using (WWW www =
        new WWW("http://www.game-host.example/game_res/area.txt"))
        {
            Singleton<showWaiting>.Instance.show(10, 1, (k) =>
            {
            });
            while (true)
            {
                if (www.isDone) break;
                yield return www;
            }
            Singleton<GameData>.Instance._areaInfo = www.text;
            Singleton<showWaiting>.Instance.close(1);
        }
        cb(parseAreaInfo(Common.Singleton<GameData>.Instance._areaInfo));
    }
    /// <summary>
    /// Reads the INI-style section with IniFile: count gives the number of areas, and keys suffixed
    /// 1..count give each field. With count 0 or missing, it returns an empty list and leaves
    /// _selectArea unchanged.
    /// </summary>
    List<UI_SelArea_Panel.AreaInfo.areaInfo> parseAreaInfo(string txt)
    {
        //[所有区]
        //area1 = 1
        //areaname1 = 幽谷雪原
        //ip1 = 127.0.0.1
        //port1 = 11234
        //count = 1
        List<UI_SelArea_Panel.AreaInfo.areaInfo> lsArea = new List<UI_SelArea_Panel.AreaInfo.areaInfo>();
        int count = IniFile.readProFileInt(txt, "所有区", "count");
        for (int i = 1; i <= count; ++i)
        {
            UI_SelArea_Panel.AreaInfo.areaInfo areaItem;
            areaItem.areaId = IniFile.readProFileInt(txt, "所有区", "area" + i);
            areaItem.name = IniFile.readProFileString(txt, "所有区", "areaname" + i);
            areaItem.ip = IniFile.readProFileString(txt, "所有区", "ip" + i);
            areaItem.port = (ushort)IniFile.readProFileInt(txt, "所有区", "port" + i);
            areaItem.status = IniFile.readProFileInt(txt, "所有区", "status" + i);

            // A name match overrides any earlier selection, including a click, and a later match
            // in the list wins over an earlier one.
            if (_lastAreaName == areaItem.name) _selectArea = areaItem;
            // Fallback: with no match and nothing selected yet, the last area is chosen. Example:
            // with count 3 and no match, area 3 becomes the selection when i reaches 3.
            if (i == count && string.IsNullOrEmpty(_selectArea.name)) _selectArea = areaItem;
            lsArea.Add(areaItem);
        }
        return lsArea;
    }
}
