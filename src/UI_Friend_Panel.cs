/*
 * Runs a friends window with three tabs: current friends, recommended players to add, and pending
 * friend requests. The host passes a FriendStruct through initData, and the panel builds one
 * cloned row per entry. It sends user actions back through the struct's callbacks. While shown, it
 * listens for server commands that delete or add friends, deliver new requests or change online
 * status, and edits its row lists in place. onHide unregisters those handlers and destroys every
 * row, so the next initData starts from empty lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_Friend_Panel : _baseUi
{
    public UITexture bg;
    public GameObject myFriendMenu,addFriendMenu,applyFriendMenu;
    public UITexture titlePic,TitleLablePic,bottomPic,findFriendPic;
    public UIPanel myFriendPanel, addFriendPanel ,applyFriendPanel;
    public UIInput searchInput;
    public GameObject searchBtn;
    public GameObject closeBtn;
    public UITexture noFriendPic;
    public UISprite applyFriendPic;
    public UISprite redPoint;

    /// <summary>
    /// Templates cloned for each row; every clone is explicitly activated, parented to its tab's
    /// panel and stacked vertically 100 units apart.
    /// </summary>
    public MyFriendItem myFriendItem;
    public AddFriendItem addFriendItem;
    public ApplyFriendItem applyFriendItem;

    /// <summary>
    /// cb_search is called from the search box and also whenever a friend row is selected.
    /// cb_addFriend and cb_agree are called from recommended and request rows.
    /// </summary>
    public struct FriendStruct{
        public List<structDefine.playerInfo> myFriendsList;
        public Action<uint> cb_addFriend;
        public Action<uint> cb_search;
        public Action<uint> cb_agree; 
        public Action CloseUIFunc;
    }

    /// <summary>
    /// Copied from initData; the row lambdas read callbacks from this field when they run, not when
    /// they are created.
    /// </summary>
    private FriendStruct data;
    private List<GameObject> menuList = new List<GameObject>();
    private List<MyFriendItem> myFriendItemList = new List<MyFriendItem>();
    private List<AddFriendItem> addFriendItemList = new List<AddFriendItem>();
    private List<ApplyFriendItem> applyFriendItemList = new List<ApplyFriendItem>();

    void Awake()
    {
        UIEventListener.Get(searchBtn).SetHande(SearchHandler);
        UIEventListener.Get(closeBtn).SetHande(CloseUI);

        // Textures load asynchronously and are assigned only when each callback fires, so the
        // panel can appear before its art arrives.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/friend/hy_00_hydk", null, (t, p) =>
        {
            bg.mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs2", null, (t, p) =>
        {
            titlePic.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/titles", null, (t, p) =>
        {
            TitleLablePic.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx2", null, (t, p) =>
        {
            bottomPic.mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/friend/hy_03_cz", null, (t, p) =>
        {
            findFriendPic.mainTexture = t;
        });
        // One shared atlas serves both the close button sprite and the request red point.
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (a, p) =>
        {
            closeBtn.GetComponent<UISprite>().atlas = a;
            redPoint.atlas = a;
        });
        setFont(this.transform);
        
        // Five placeholder pictures fill the friend panel at y = 180, 80, -20, -120, -220. Friend
        // rows built in initData use the same formula, so they land on these same slots.
        for (int i = 0; i < 5; i++)
        {
            UITexture pic = Instantiate(noFriendPic) as UITexture;
  
            pic.gameObject.SetActive(true);
            pic.transform.parent = myFriendPanel.transform;
            pic.transform.localScale = Vector3.one;
            pic.transform.localPosition = new Vector3(0, 180 - 100 * i, 0);
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/friend/hy_19_why", null, (t, p) =>
            {
                pic.mainTexture = t;
            });
        }

        menuList.Add(myFriendMenu);
        menuList.Add(addFriendMenu);
        menuList.Add(applyFriendMenu);
        // All three tabs go to ClickMyFriendMenu, which branches on which GameObject was clicked.
        UIEventListener.Get(myFriendMenu).SetHande(ClickMyFriendMenu);
        UIEventListener.Get(addFriendMenu).SetHande(ClickMyFriendMenu);
        UIEventListener.Get(applyFriendMenu).SetHande(ClickMyFriendMenu);
    }

    /// <summary>
    /// On the friends tab with no friend rows, it shows a message box and returns without switching
    /// tabs. On the friends or requests tab, it discards the recommended rows, hides the red point
    /// and sends a ReqFriend command. On the add tab, it rebuilds recommendations only when that
    /// tab's FriendMenu.value is false. Every path except the first ends by highlighting the
    /// clicked tab.
    /// </summary>
    void ClickMyFriendMenu(GameObject go,params object[] _params)
    {
        if (go == myFriendMenu && myFriendItemList.Count == 0) {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("没有好友");
            return;
        }
        if (go == applyFriendMenu || go == myFriendMenu)
        {
            ClearAddFriend();
            redPoint.gameObject.SetActive(false);
            Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.ReqFriend, new List<E_RedPointType>() { E_RedPointType.ReqFriend });
        }
        else if (go == addFriendMenu) {
            FriendMenu temp = go.GetComponent<FriendMenu>();
            if (!temp.value)
            {
                ShowAddFriend();
            }
        }
        ShowWhichMenu(go);
    }

    /// <summary>
    /// Calls Toggle(true) on the matching tab and Toggle(false) on the rest; a GameObject that is
    /// not in menuList turns all three off.
    /// </summary>
    private void ShowWhichMenu(GameObject go)
    {
        for (int i = 0; i < menuList.Count; i++)
        {
            if (go == menuList[i])
            {
                menuList[i].GetComponent<FriendMenu>().Toggle(true);
            }
            else {
                menuList[i].GetComponent<FriendMenu>().Toggle(false);
            }
        }
    }

    /// <summary>
    /// Only invokes the host's close callback, if one is set; hiding the panel is left to that
    /// callback.
    /// </summary>
    private void CloseUI(GameObject go, params object[] _params)
    {
        if (data.CloseUIFunc != null)
        {
            data.CloseUIFunc();
        }
    }

    /// <summary>
    /// Reports ready at once, because this panel loads its textures in Awake rather than here.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {        
        cb_finished(this);
    }

    public override void onShow()
    {
        // Each Register has a matching UnRegister in onHide with the same method, so handlers do
        // not pile up across show/hide cycles.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.ts_delFriend, delFriend);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_addFriend, AddFriend);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_queryFriend, cb_applyFriend);
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_onAndOffLine, cb_onAndOffLine);
    }

    public override void onHide()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.ts_delFriend, delFriend);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_addFriend, AddFriend);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_queryFriend, cb_applyFriend);
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_onAndOffLine, cb_onAndOffLine);
        Clear();
    }

    public override void setSortOrder(int sortOrder)
    {
        // Child tab panels get depth + 1 so they draw above the root panel, while sortingOrder
        // stays equal.
        transform.GetComponent<UIPanel>().depth = sortOrder;
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;

        myFriendPanel.depth = sortOrder + 1;
        myFriendPanel.sortingOrder = sortOrder;
        addFriendPanel.depth = sortOrder + 1;
        addFriendPanel.sortingOrder = sortOrder;
        applyFriendPanel.depth = sortOrder + 1;
        applyFriendPanel.sortingOrder = sortOrder;
    }

    /// <summary>
    /// With zero friends, it builds recommendations and highlights the add tab; otherwise it
    /// highlights the friends tab. It then builds one request row per dQueryFriend entry and one
    /// friend row per friend at y = 180 - 100*i. For example, the third friend (i = 2) sits at y =
    /// -20.
    /// </summary>
    public override void initData(object _data)
    {
        data = (FriendStruct)_data;

        if (data.myFriendsList.Count == 0)
        {
            ShowAddFriend();
            ShowWhichMenu(addFriendMenu);
        }
        else
        {
            ShowWhichMenu(myFriendMenu);
        }

        foreach (KeyValuePair<uint, structDefine.playerInfo> kvp in Common.Singleton<GameData>.Instance._roleInfo.dQueryFriend)
        {
            OneApplyFriend(kvp.Value);
        }
        if (Common.Singleton<GameData>.Instance._roleInfo.dQueryFriend.Count > 0)
        {
            applyFriendMenu.SetActive(true);
            redPoint.gameObject.SetActive(true);
        }
        for (int i = 0; i < data.myFriendsList.Count; i++)
        {
            MyFriendItem temp = Instantiate(myFriendItem) as MyFriendItem;
            temp.gameObject.SetActive(true);
            temp.transform.parent = myFriendPanel.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3(0, 180 - 100* i,0);
            temp.InitData(data.myFriendsList[i]);
            myFriendItemList.Add(temp);
            // Selecting a friend highlights the row with the same id, unhighlights the others and
            // passes that id to cb_search.
            temp.SelectFunc = ((structDefine.playerInfo pInfo) =>
            {
                for (int j = 0; j < myFriendItemList.Count; j++)
                {
                    if (pInfo.id == myFriendItemList[j].info.id)
                    {
                        myFriendItemList[j].bSelect(true);
                        data.cb_search(pInfo.id);
                    }
                    else {
                        myFriendItemList[j].bSelect(false);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Asks getRecmdFriend for 5 players and places the rows at y = 64 - 100*i (64, -36, -136,
    /// ...). Rows are appended to addFriendItemList, and only ClearAddFriend removes them.
    /// </summary>
    private void ShowAddFriend()
    {
        List<structDefine.playerInfo> list = Common.Singleton<GameData>.Instance._roleInfo.getRecmdFriend(5);
        for (int i = 0; i < list.Count; i++)
        {
            AddFriendItem temp = Instantiate(addFriendItem) as AddFriendItem;
            temp.gameObject.SetActive(true);
            temp.transform.parent = addFriendPanel.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3(0, 64 - 100 * i, 0);
            temp.InitData(list[i]);
            // Only forwards the id to the host; no friend row is created here, since friend rows
            // are added by AddFriend when nf_addFriend arrives.
            temp.AddFriendFunc = ((uint pid) =>
            {
                data.cb_addFriend(pid);
            });
            addFriendItemList.Add(temp);
            temp.SelectFunc = ((structDefine.playerInfo pInfo) =>
            {
                for (int j = 0; j < addFriendItemList.Count; j++)
                {
                    if (pInfo.id == addFriendItemList[j].info.id)
                    {
                        addFriendItemList[j].bSelect(true);
                    }
                    else
                    {
                        addFriendItemList[j].bSelect(false);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Destroys each recommended row's GameObject and empties the list, so ShowAddFriend can
    /// rebuild from index 0.
    /// </summary>
    private void ClearAddFriend()
    {
        for (int i = 0; i < addFriendItemList.Count; i++)
        {
            Destroy(addFriendItemList[i].gameObject);
        }
        addFriendItemList.Clear();
    }

    /// <summary>
    /// Removes the first request row with this id and hides the requests tab once none remain. It
    /// then repacks the remaining rows at y = 176 - 100*i: deleting the first of three moves the
    /// others to 176 and 76. Last, it drops the id from dQueryFriend so a later initData does not
    /// rebuild it.
    /// </summary>
    private void DeleteApplyItem(uint id)
    {
        for (int i = 0; i < applyFriendItemList.Count; i++)
        {
            if (applyFriendItemList[i].info.id == id)
            {
                Destroy(applyFriendItemList[i].gameObject);
                applyFriendItemList.RemoveAt(i);
                break;
            }
        }
        applyFriendMenu.SetActive(applyFriendItemList.Count > 0 ? true : false);
        for (int i = 0; i < applyFriendItemList.Count; i++)
        {
            applyFriendItemList[i].transform.localPosition = new Vector3(0, 176 - 100 * (i), 0);
        }
        if (Common.Singleton<GameData>.Instance._roleInfo.dQueryFriend.ContainsKey(id))
        {
            Common.Singleton<GameData>.Instance._roleInfo.dQueryFriend.Remove(id);
        }
    }
    /// <summary>
    /// The new row's y comes from the count before it is added: with two rows already present it
    /// goes to 176 - 200 = -24. Callbacks are assigned before InitData fills the row.
    /// </summary>
    private void OneApplyFriend(structDefine.playerInfo info)
    {
        applyFriendMenu.SetActive(true);
        redPoint.gameObject.SetActive(true);
        ApplyFriendItem temp = Instantiate(applyFriendItem) as ApplyFriendItem;
        temp.gameObject.SetActive(true);
        temp.transform.parent = applyFriendPanel.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(0, 176 - 100 * (applyFriendItemList.Count), 0);
        applyFriendItemList.Add(temp);
        temp.AgreeFunc = ((uint id) =>
        {
            DeleteApplyItem(id);
            data.cb_agree(id);
        });
        // Refusing only removes the row locally; unlike agreeing, no host callback is called.
        temp.RefuseFunc = ((uint id) =>
        {
            DeleteApplyItem(id);
        });
        temp.SelectFunc = ((structDefine.playerInfo pInfo) =>
        {
            for (int j = 0; j < applyFriendItemList.Count; j++)
            {
                if (pInfo.id == applyFriendItemList[j].info.id)
                {
                    applyFriendItemList[j].bSelect(true);
                }
                else
                {
                    applyFriendItemList[j].bSelect(false);
                }
            }
        });
        temp.InitData(info);
    }
    /// <summary>
    /// obj[0] is the requesting player. A request whose id already has a row is ignored, so
    /// repeated notifications do not duplicate rows.
    /// </summary>
    private void cb_applyFriend(params object[] obj)
    {
        structDefine.playerInfo info = (structDefine.playerInfo)obj[0];
        for (int i = 0; i < applyFriendItemList.Count; i++)
        {
            if (info.id == applyFriendItemList[i].info.id)
            {
                return;
            }
        }
        OneApplyFriend(info);
    }

    /// <summary>
    /// Destroys the friend row with this id, repacks the rest at y = 176 - 100*i and highlights the
    /// add tab when no friends remain. Recommended rows are not rebuilt here.
    /// </summary>
    private void delFriend(params object[] obj) {
        structDefine.playerInfo info=(structDefine.playerInfo)obj[0];
        uint id = info.id;
        for (int i = 0; i < myFriendItemList.Count; i++)
        {
            if (id == myFriendItemList[i].info.id)
            {
                Destroy(myFriendItemList[i].gameObject);
                myFriendItemList.RemoveAt(i);
            }
        }
        for (int i = 0; i < myFriendItemList.Count; i++)
        {
            myFriendItemList[i].transform.localPosition = new Vector3(0, 176 - 100 * (i),0);
        }

        if (myFriendItemList.Count == 0)
        {
            ShowWhichMenu(addFriendMenu);
        }
    }

    /// <summary>
    /// A friend whose id already has a row is ignored. Otherwise the new row goes below the
    /// existing ones at y = 176 - 100*count, and the friends tab is highlighted.
    /// </summary>
    private void AddFriend(params object[] obj)
    {     
        structDefine.playerInfo info = (structDefine.playerInfo)obj[0];
        for (int j = 0; j < myFriendItemList.Count; j++)
        {
            if (info.id == myFriendItemList[j].info.id)
            {
                return;
            }
        }
        MyFriendItem temp = Instantiate(myFriendItem) as MyFriendItem;
        temp.gameObject.SetActive(true);
        temp.transform.parent = myFriendPanel.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(0, 176 - myFriendItemList.Count * 100, 0);
        temp.InitData(info);
        myFriendItemList.Add(temp);
        temp.SelectFunc = ((structDefine.playerInfo pI) =>
        {
            for (int j = 0; j < myFriendItemList.Count; j++)
            {
                if (pI.id == myFriendItemList[j].info.id)
                {
                    myFriendItemList[j].bSelect(true);
                    data.cb_search(pI.id);
                }
                else
                {
                    myFriendItemList[j].bSelect(false);
                }
            }
        });
        ShowWhichMenu(myFriendMenu);
    }

    /// <summary>
    /// obj[0] is the online flag and obj[1] the player id; only the first row with that id is
    /// updated.
    /// </summary>
    private void cb_onAndOffLine(params object[] obj)
    {
        bool b = (bool)obj[0];
        uint id = (uint)obj[1];
        for (int i = 0; i < myFriendItemList.Count; i++)
        {
            if (myFriendItemList[i].info.id == id)
            {
                myFriendItemList[i].SetOnlineTime(b);
                break;
            }
        }
    }

    /// <summary>
    /// Input that does not parse as a uint shows a message box; this includes empty text, negatives
    /// and values above uint.MaxValue. A valid number equal to the player's own id, or a missing
    /// cb_search, is ignored without a message.
    /// </summary>
    private void SearchHandler(GameObject go, params object[] _params)
    {
        uint a;
        if (uint.TryParse(searchInput.value, out a))
        {
            if (data.cb_search != null && a != Common.Singleton<GameData>.Instance._roleInfo.playerid)
            {
                data.cb_search(a);
            }
        }
        else {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("只能输入数字");
        }
    }

    /// <summary>
    /// Destroys the rows of all three tabs and empties their lists; the five placeholder pictures
    /// from Awake are kept.
    /// </summary>
    private void Clear()
    {
        for (int i = 0; i < myFriendItemList.Count; i++)
        {
            Destroy(myFriendItemList[i].gameObject);
        }
        for (int i = 0; i < applyFriendItemList.Count; i++)
        {
            Destroy(applyFriendItemList[i].gameObject);
        }
        myFriendItemList.Clear();
        applyFriendItemList.Clear();
        ClearAddFriend();
    }
}
