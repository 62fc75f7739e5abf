/*
 * Server selection panel: Awake caches the two grids, the item template and two panels, loads
 * textures, and wires the close button. initData appends the supplied server lists to the panel's
 * own lists and builds the items: every server goes into the main grid, then at most maxOldAreaNum
 * recent servers go into the recent grid. Each clone is tracked in areaItemList. Closing or
 * picking a selectable item runs the matching callback and then calls Clear, which destroys the
 * clones and empties both lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_SelArea_Panel : _baseUi
{
    /// <summary>
    /// 最近登录面板
    /// </summary>
    GameObject recentGrid;
    /// <summary>
    /// 可选服务器面板
    /// </summary>
    GameObject grid;
    /// <summary>
    /// 子项模型
    /// </summary>
    GameObject areaItmeModel;  
    /// <summary>
    /// 关闭事件
    /// </summary>
    Action _CloseClick;
    /// <summary>
    /// 子项点击事件
    /// </summary>
    Action<AreaInfo.areaInfo> _areaItemClick;
    /// <summary>
    /// 最大元素数
    /// </summary>
    int maxOldAreaNum = 3;
    /// <summary>
    /// 可选服务器
    /// </summary>
    List<AreaInfo.areaInfo> _lsArea = new List<AreaInfo.areaInfo>();
    /// <summary>
    /// 旧服务器
    /// </summary>
    List<AreaInfo.areaInfo> _oldArea = new List<AreaInfo.areaInfo>();

    AreaInfo _data;
    string path = "BigBg/ui/shared/";
    /// <summary>
    /// Payload for initData: the full and recent server lists plus the close and item-selection
    /// callbacks.
    /// </summary>
    public struct AreaInfo
    {
      public  List<areaInfo> _lsArea;
      public List<areaInfo> _oldArea; 
      public Action CloseClick;
      public Action<areaInfo> areaItemClick;

      /// <summary>
      /// Data for one server entry; AreaItem.Init receives it, and the click handler later reads it
      /// back from AreaItem.info.
      /// </summary>
      public struct areaInfo
      {
          public int areaId;
          public string name;
          public string ip;
          public UInt16 port;
          public int status;
      }
    }

     

    /// <summary>
    /// Root panel; setSortOrder layers childP above it.
    /// </summary>
    UIPanel mainP;
    UIPanel childP;

    public override void onHide()
    {
        
    }

    public override void onShow()
    {
        
    }
    public override void setSortOrder(int sortOrder)
    {
        // Example: sortOrder 10 gives the root depth 11 and the child depth 12, with both using
        // sortingOrder 10.
        mainP.depth = sortOrder + 1;
        mainP.sortingOrder = sortOrder;
        childP.depth = mainP.depth + 1;
        childP.sortingOrder = sortOrder;
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
       cb_finished(this);
    }

    public override void initData(object data)
    {
       // Unboxing cast: null or another type throws.
       _data=(AreaInfo)data;      //转换类型

       _CloseClick = _data.CloseClick;
       _areaItemClick = _data.areaItemClick;
       // AddRange throws if either list is null, and it appends rather than replaces, so entries
       // from an earlier call stay until Clear runs.
       _lsArea.AddRange(_data._lsArea);
       _oldArea.AddRange(_data._oldArea);
       SetAreaInfo();
    }
    void Awake()
    {
        grid = transform.Find("Content/SelArea/AreaList/Grid").gameObject;
        recentGrid = transform.Find("Content/SelArea/RecentAreaList/Grid").gameObject;
        areaItmeModel = transform.Find("Content/AreaItem").gameObject;
        mainP = transform.GetComponent<UIPanel>();
        childP = transform.Find("Content/SelArea").GetComponent<UIPanel>();

        UITexture TitleBG = transform.Find("Content/TitleBG").GetComponent<UITexture>();
           UITexture TitleLabelBg = transform.Find("Content/TitleBG/TitleLabelBg").GetComponent<UITexture>();
           UITexture Bg = transform.Find("Content/Bg").GetComponent<UITexture>();
           UITexture Bg1 = transform.Find("Content/Bg1").GetComponent<UITexture>();
           UITexture BottomBg = transform.Find("Content/BottomBg").GetComponent<UITexture>();

           Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path + "kuangs2", null, (Texture t, object p) =>
           {
               TitleBG.mainTexture = t;
           });

           Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path + "titles", null, (Texture t, object p) =>
           {
               TitleLabelBg.mainTexture = t;
           });
           Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/login/dl_dk", null, (Texture t, object p) =>
           {
               Bg.mainTexture = t;
           });
           Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/login/dl_fwq", null, (Texture t, object p) =>
           {
               Bg1.mainTexture = t;
           });
           Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path + "kuangx2", null, (Texture t, object p) =>
           {
               BottomBg.mainTexture = t;
           });

        GameObject btnObj = transform.Find("Content/CloseButton").gameObject;
        UISprite sp = btnObj.GetComponent<UISprite>();
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas _atlas, object p) =>
        {
            sp.atlas = _atlas;
        });
        // onClick is assigned directly, which replaces any earlier handler, unlike the SetHande
        // registration used for the items.
        UIEventListener.Get(btnObj).onClick = OnCloseClick;    //关闭按钮回调注册
    }


    //关闭按钮事件
    void OnCloseClick(GameObject obj, params object[] par) 
    {
        if (_CloseClick != null)
        {
            _CloseClick();  //调用回调方法
        }
        // Clear runs after the callback, so the callback still sees the items in place.
        Clear(); //清空
    }
     
     /// <summary>
     /// 设置服务器的信息 
     /// </summary>
    void SetAreaInfo()
    {
        // With no servers the method returns before LoadOldArea, so the recent list is not built
        // either.
        if (_lsArea.Count == 0) return;

        for (int i = 0; i < _lsArea.Count; i++)
        {
            // Instantiate copies the template's active state, which is why the clone is activated
            // explicitly below.
            GameObject _go = GameObject.Instantiate(areaItmeModel.gameObject) as GameObject;     //克隆服务器item
            _go.transform.parent = grid.transform;         //设置面板
            // Changing parent keeps world scale, so local scale is reset to one to match the grid.
            _go.transform.localScale = Vector3.one;         
            _go.SetActive(true);
            _go.GetComponent<AreaItem>().Init(_lsArea[i]);   //设置item的数据
            UIEventListener.Get(_go).SetHande(AreaItemOnClick);    //设置回调
            // Tracked so Clear can destroy every clone, both from the main grid and from the
            // recent grid.
            areaItemList.Add(_go);
        }
        // The grid is laid out only after all children are added.
        grid.GetComponent<UIGrid>().Reposition();   //gird重新布局
        LoadOldArea();
    }

    /// <summary>
    /// 设置最近服务器信息
    /// </summary>
    void LoadOldArea()
    {
        if (_oldArea.Count == 0) return;

        // The counter starts at 1 so it can be compared directly with the cap; with 5 recent
        // servers, indices 0 to 2 are built and the loop breaks at i = 3.
        for (int i = 1; i <= _oldArea.Count; i++)
        {
            GameObject _go = GameObject.Instantiate(areaItmeModel.gameObject) as GameObject;    
            _go.transform.parent = recentGrid.transform;
            _go.transform.localScale = Vector3.one;
            _go.SetActive(true);
            _go.GetComponent<AreaItem>().Init(_oldArea[i-1]);
            UIEventListener.Get(_go).SetHande(AreaItemOnClick);
            areaItemList.Add(_go);
            if (i >= maxOldAreaNum) break;
        }
        recentGrid.GetComponent<UIGrid>().Reposition();
        // Fonts are applied here, after both grids are filled, so setFont runs only when the
        // recent list is non-empty.
        setFont(transform);
    }

    /// <summary>
    /// 子项点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_params"></param>
    void AreaItemOnClick(GameObject go, object[] _params)
    {
        // The entry comes from the clicked item's AreaItem component, not from the lists, so the
        // handler still works for clicks on either grid.
        AreaInfo.areaInfo info = go.GetComponent<AreaItem>().info;
        // Items with status 4 are ignored: no callback runs and the lists stay intact.
        if (info.status == 4)
        {
            
            return;
        }
        if (_areaItemClick != null)
        {
            _areaItemClick(info); 
        }
        Clear();  //清空列表
    }
    /// <summary>
    /// 清空
    /// </summary>
    void Clear()
    {        
        // Only the panel's own lists are emptied; the caller's lists passed in through initData
        // are not touched.
        _lsArea.Clear();       
        _oldArea.Clear();
        for (int i = 0; i < areaItemList.Count; i++)
        {
            GameObject.Destroy(areaItemList[i]);
        }
        areaItemList.Clear();
        grid.GetComponent<UIGrid>().Reposition();
        recentGrid.GetComponent<UIGrid>().Reposition();     
    }

    /// <summary>
    /// 子项列表
    /// </summary>
    List<GameObject> areaItemList = new List<GameObject>(); 
}
