/*
 * Shows up to five tactic slots, each with a learned or not-learned card, and a detail area for
 * the selected slot. Awake caches transforms and binds the slot clicks. initRes loads the mask,
 * atlas and progress art in a chain and signals completion. initData builds a card per experience
 * value in selfInfo.lsTactical and selects slot 1 through ChooseClick. While shown, an
 * experience-change command is registered and refreshes a single card; onHide destroys the cards
 * and unregisters it.
 */
using Common;
using structDefine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_TacticalInfo_Panel : _baseUi {

    /// <summary>
    /// Carries the role info whose lsTactical list holds one experience value per tactic slot, in
    /// slot order.
    /// </summary>
    public struct  TACTICALINFO_DATA
    {
        public getRoleInfo selfInfo;
    }
    TACTICALINFO_DATA data = new TACTICALINFO_DATA();
    /// <summary>
    /// Set only for the first ChooseClick; setClickBg clears it one frame later.
    /// </summary>
    bool firstload = true;

    UIPanel mainPanel;
    UIPanel childPanel;
    Transform underBG;
    Transform topBG;
    Transform bottomBg;
    Transform mask;
    Transform tacList;
    Transform studyPrefab;
    Transform noStudyPrefab;
    Transform tacIcon;
    Transform tacDes;
    Transform btn_Close;
    /// <summary>
    /// Index i holds slot i+1: the slot's clickable background under the list, and its description
    /// group on the right.
    /// </summary>
    Transform[] arr_Tacticals = new Transform[5];
    Transform[] arr_TanticalAdds = new Transform[5];

    string StudyBG = "BigBg/ui/tacticalInfo/zfxq_22_nlk";
    string noStudyBG = "BigBg/ui/tacticalInfo/zfxq_23_nrk";
    string chooseBG = "BigBg/ui/tacticalInfo/zfxq_21_nlk";
    string noChooseBG = "BigBg/ui/tacticalInfo/zfxq_26_nrk";
    /// <summary>
    /// These textures are cached on first load. initData still loads a texture itself when its
    /// cache is still null at that point.
    /// </summary>
    Texture t_StudyBG;
    Texture t_noStudyBG;
    Texture t_chooseBG;
    Texture t_noChooseBG;
    GameObject lastClick;
    Texture lastClickPic;
    /// <summary>
    /// The right-side description group currently shown; ChooseClick hides it before showing the
    /// next one.
    /// </summary>
    Transform lastShowEf;
    int curIndex;

    const int maxTacCount = 5;
    /// <summary>
    /// Caches large tactic icons by slot number 1 to 5, so re-selecting a slot does not reload its
    /// icon.
    /// </summary>
    Dictionary<int, Texture> dic_TacIcons = new Dictionary<int, Texture>();
    void Awake()
    {
        mainPanel = GetComponent<UIPanel>();
        childPanel = transform.Find("Content/Left").GetComponent<UIPanel>();
        underBG =  transform.Find("Bg/underBg");
        topBG = transform.Find("Bg/Top");
        bottomBg = transform.Find("Bg/Bottom");
        mask = transform.Find("Mask");
        tacList = transform.Find("Content/Left/List");
        studyPrefab = transform.Find("Content/Left/Study");
        noStudyPrefab = transform.Find("Content/Left/NoStudy");
        tacIcon = transform.Find("Content/Right/Icon");
        tacDes = transform.Find("Content/Right/Des/Lab");
        btn_Close = transform.Find("Btn_Close");
        for (int i= 0;i<maxTacCount;i++)
        {
            arr_Tacticals[i] = tacList.Find((i+1).ToString());
            arr_TanticalAdds[i] = transform.Find("Content/Right/"+(i+1));
            // Each slot's click passes its 1-based number, which ChooseClick reads from
            // _params[0].
            UIEventListener.Get(arr_Tacticals[i]).SetHande(ChooseClick, (i+1));
        }
        UIEventListener.Get(btn_Close).SetHande(CloseClick);
    }
    // Use this for initialization
    void Start () {
        initUI();
    }
     /// <summary>
     /// Loads frame art and the study/no-study backgrounds into caches, and gives the card
     /// templates and right-side labels the shared font. Clones made later from the templates
     /// inherit that font.
     /// </summary>
     void initUI()
    {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/tacticalInfo/zfxq_24_di", null,
        (Texture t, object go) =>
        {
            underBG.GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs1", null,
        (Texture t, object go) =>
        {
            topBG.GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx1", null,
        (Texture t, object go) =>
        {
            bottomBg.GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/titleb", null,
        (Texture t, object go) =>
        {
            topBG.Find("Title").GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null,
        (UIAtlas t, object p) =>
        {
            btn_Close.GetComponent<UISprite>().atlas = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>(StudyBG, null,
        (Texture t,object go) =>
        {
            t_StudyBG = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>(noStudyBG, null,
        (Texture t,object go) =>
        {
            t_noStudyBG = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<Texture>(noChooseBG, null,
        (Texture t, object go) =>
        {
            t_noChooseBG = t;
        });
        studyPrefab.Find("Des").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        studyPrefab.Find("Lv/Val").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        studyPrefab.Find("ExpBg/Val").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        noStudyPrefab.Find("Lab").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        tacDes.GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        for (int i = 0; i < arr_TanticalAdds.Length; i++)
        {
            // Each description group is expected to hold children named 0, 1 and 2, each with Lab
            // and Des labels.
            arr_TanticalAdds[i].Find("0/Lab").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
            arr_TanticalAdds[i].Find("0/Des").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
            arr_TanticalAdds[i].Find("1/Lab").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
            arr_TanticalAdds[i].Find("1/Des").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
            arr_TanticalAdds[i].Find("2/Lab").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
            arr_TanticalAdds[i].Find("2/Des").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        }
    }
    public override void setSortOrder(int sortOrder)
    {
        // Content/Left is layered above the main panel in both depth and sorting order. For
        // example, sortOrder 10 gives the main panel depth 11 and order 10, and the child panel
        // depth 12 and order 11.
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;
        childPanel.depth = mainPanel.depth + 1;
        childPanel.sortingOrder = mainPanel.sortingOrder + 1;
    }
    public override void initData(object _data)
    {
        // lsTactical should hold at most five entries, since its index addresses the five slot
        // arrays.
        data = (TACTICALINFO_DATA)_data;
        int curLv = 0;
        // Book type ids are consecutive from TacBookBegin, so slot tlc uses TacBookBegin + tlc.
        // Study computes the same id from the 1-based index.
        ushort BookTypeId = GameData.Instance._ldb.getConfigInfo().TacBookBegin;
        for (int tlc = 0; tlc < data.selfInfo.lsTactical.Count; tlc++)
        {
            curLv = GameData.Instance.getTacticalLvByExp(data.selfInfo.lsTactical[tlc]);
            // A level above zero gets the learned card with level, effect and progress. Level zero
            // gets the not-learned card. ChooseClick tells the two apart by the presence of
            // Lv/Val.
            if (curLv > 0)
            {
                if (t_StudyBG == null)
                {
                   
                    // The slot index travels as the load parameter so the callback paints the
                    // right slot. The callback also fills the cache for later slots.
                    Singleton<resLoad>.Instance.loadResAsync<Texture>(StudyBG,
                           tlc, (Texture t, object n) =>
                           {
                               arr_Tacticals[(int)n].GetComponent<UITexture>().mainTexture = t;
                               t_StudyBG = t;
                           });
                }
                else
                {
                    arr_Tacticals[tlc].GetComponent<UITexture>().mainTexture = t_StudyBG;
                }
                GameObject tl = GameObject.Instantiate(studyPrefab.gameObject) as GameObject;
                tl.transform.parent = arr_Tacticals[tlc];
                tl.transform.localPosition = Vector3.zero;
                tl.transform.localScale = Vector3.one;
                tl.transform.Find("Name").GetComponent<UISprite>().spriteName = "zf0" + (tlc+1);
                tl.transform.Find("Lv/Val").GetComponent<UILabel>().text = curLv.ToString();
                tl.transform.Find("Lv").gameObject.SetActive(true);
                tl.transform.Find("Des").GetComponent<UILabel>().text = GameData.Instance._ldb.getTacticalConfig((byte)(tlc + 1), (short)curLv).allEffect;
                // Progress is the raw experience over the table entry for the current level. For
                // example, experience 150 with a table value of 300 gives a fill of 0.5 and the
                // label 150/300.
                tl.transform.Find("ExpBg/Exp").GetComponent<UITexture>().fillAmount = (float)data.selfInfo.lsTactical[tlc] / GameData.Instance._ldb.getTacticalExp()[curLv];
                tl.transform.Find("ExpBg/Val").GetComponent<UILabel>().text = data.selfInfo.lsTactical[tlc] + "/" + GameData.Instance._ldb.getTacticalExp()[curLv];
                UISprite _usp = tl.transform.Find("Up").GetComponent<UISprite>();
                UIEventListener.Get(_usp.transform).SetHande(Study, tlc+1);
                // The Up button sprite reflects whether at least one book for this slot is held;
                // the count is read without a null check on the returned item.
                if (GameData.Instance._roleInfo.getItemByTypeId(BookTypeId).itemCount.count > 0)
                {
                    _usp.spriteName = "zfxq_aj2";
                }
                else
                {
                    _usp.spriteName = "zfxq_aj1";
                }
                tl.SetActive(true);
            }
            else
            {
                if (t_noStudyBG == null)
                {
                    Singleton<resLoad>.Instance.loadResAsync<Texture>(noStudyBG,
                       tlc, (Texture t, object n) =>
                       {
                           arr_Tacticals[(int)n].GetComponent<UITexture>().mainTexture = t;
                           t_noStudyBG = t;
                       });
                }
                else
                {
                    arr_Tacticals[tlc].GetComponent<UITexture>().mainTexture = t_noStudyBG;
                }
                GameObject tl = GameObject.Instantiate(noStudyPrefab.gameObject) as GameObject;
                tl.transform.parent = arr_Tacticals[tlc];
                tl.transform.localPosition = Vector3.zero;
                tl.transform.localScale = Vector3.one;
                tl.transform.Find("Name").GetComponent<UISprite>().spriteName = "zfn0" + (tlc+1);
                UISprite _usp = tl.transform.Find("Up").GetComponent<UISprite>();
                UIEventListener.Get(_usp.transform).SetHande(Study, tlc+1);
                if (GameData.Instance._roleInfo.getItemByTypeId(BookTypeId).itemCount.count > 0)
                {
                    _usp.spriteName = "zfxq_aj2";
                }
                else
                {
                    _usp.spriteName = "zfxq_aj1";
                }
                tl.SetActive(true);
            }
            // Each description line of the slot's config at the current level goes into the group
            // child named by its index.
            for (int i = 0; i < GameData.Instance._ldb.getTacticalConfig((byte)(tlc + 1), (short)curLv).lsDes.Count;i++)
            {
                arr_TanticalAdds[tlc].Find(i + "/Des").GetComponent<UILabel>().text = GameData.Instance._ldb.getTacticalConfig((byte)(tlc + 1), (short)curLv).lsDes[i];
            }
            BookTypeId++;
        }
        // Selecting slot 1 fills the detail area. It also records slot 1's current background as
        // the one to restore when another slot is picked.
        ChooseClick(arr_Tacticals[0].gameObject, 1);
    }
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null,
        (Texture x, object i) => 
        {
            mask.GetComponent<UITexture>().mainTexture = x;
            // The loads run one after another, so t_chooseBG is set before cb_finished reports the
            // panel ready.
            Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null,
            (UIAtlas t, object p) => 
            {
                studyPrefab.Find("Lv").GetComponent<UISprite>().atlas = t;
                Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/tacticalInfo/zfxq_19_jdt", null,
                (Texture y, object j) => 
                {
                    studyPrefab.Find("ExpBg/Exp").GetComponent<UITexture>().mainTexture = y;
                    Singleton<resLoad>.Instance.loadResAsync<Texture>(chooseBG, null,
                    (Texture z, object k) => 
                    {
                        t_chooseBG = z;
                        cb_finished(this);
                    });
                });

            });
        });
    }
    void CloseClick(GameObject go, params object[] _params)
    {
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_TACTICALINFO);
    }
    void ChooseClick(GameObject go, params object[] _params)
    {
        // idx is the 1-based slot number bound in Awake.
        int idx = (int)_params[0];
        if (lastClick != null)
        {
            // Clicking the selected slot again does nothing. Otherwise the previous slot gets back
            // the background it had before it was selected.
            if (lastClick == go)
                return;
            lastClick.GetComponent<UITexture>().mainTexture = lastClickPic;
        }
        if (lastShowEf != null)
        {
            lastShowEf.gameObject.SetActive(false);
        }
       
        lastClick = go;
        lastClickPic = go.GetComponent<UITexture>().mainTexture;
        // Learned cards contain Lv/Val, so they get the chosen-learned background; others get the
        // chosen-not-learned one.
        Texture tx = go.transform.GetChild(0).Find("Lv/Val") != null ? t_chooseBG : t_noChooseBG;

        if (firstload)
        {
            // On the first selection the same texture is applied again one frame later, so a
            // background written to this slot during that frame is overwritten.
            StartCoroutine(setClickBg(go,tx));
        }
        go.GetComponent<UITexture>().mainTexture = tx;

        if (dic_TacIcons.ContainsKey(idx))
        {
            tacIcon.GetComponent<UITexture>().mainTexture = dic_TacIcons[idx];
        }
        else
        {
            // On a cache miss the icon is loaded and stored under idx when it arrives.
            Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/tacticalInfo/zfxq_0" + idx + "_zf", null,
            (Texture t, object i) => 
            {
                tacIcon.GetComponent<UITexture>().mainTexture = t;
                dic_TacIcons.Add(idx, t);
            });
        }
        // The level is read back from the card's label text, with 0 for a not-learned card.
        // short.Parse throws if that text is not numeric.
        short curLv = go.transform.GetChild(0).Find("Lv/Val") != null ? short.Parse(go.transform.GetChild(0).Find("Lv/Val").GetComponent<UILabel>().text) : (short)0;
        // The description is wrapped in an NGUI color tag pair, [RRGGBB] ... [-].
        tacDes.GetComponent<UILabel>().text = "[6A3D3A]" + GameData.Instance._ldb.getTacticalConfig((byte)idx, curLv).des + "[-]";
        lastShowEf = arr_TanticalAdds[idx - 1];
        arr_TanticalAdds[idx - 1].gameObject.SetActive(true);
    }
    IEnumerator setClickBg(GameObject go,Texture ut)
    {
        yield return null;
        go.GetComponent<UITexture>().mainTexture = ut;
        firstload = false;
    }
    public override void onHide()
    {
        lastClick = null;
        curIndex = 0;
        // Every slot is emptied so the next initData can instantiate fresh cards without stacking
        // on the old ones.
        for (int i= 0;i< 5;i++)
        {
            if (arr_Tacticals[i].childCount != 0)
            {
                NGUITools.DestroyChildren(arr_Tacticals[i]);
            }
        }
        // The handler is paired with Register in onShow, so experience changes are handled only
        // while the panel is shown.
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_tacExpChange, cbTacExpChange);
    }
    public override void onShow()
    {
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_tacExpChange, cbTacExpChange);
    }
    void cbTacExpChange(object[] objs)
    {
        // objs holds the 1-based slot number as a byte, then the old and new experience as ints;
        // the casts throw if the types differ.
        byte index =(byte)objs[0];
        int oldExp = (int)objs[1];
        int newExp = (int)objs[2];
        // Old experience of zero means the slot shows the not-learned card, which is swapped for a
        // learned one.
        if (oldExp == 0)
        {
            //重新创建
            GameObject.Destroy(arr_Tacticals[index - 1].GetChild(0).gameObject);
            GameObject tl = GameObject.Instantiate(studyPrefab.gameObject) as GameObject;
            tl.transform.parent = arr_Tacticals[index - 1];
            tl.transform.localPosition = Vector3.zero;
            tl.transform.localScale = Vector3.one;
            UISprite _usp = tl.transform.Find("Up").GetComponent<UISprite>();
            UIEventListener.Get(_usp.transform).SetHande(Study, (int)index);
            tl.SetActive(true);
        }
        // Destroy is deferred, so GetChild(0) still returns the old card this frame; reset waits
        // one frame so that it reads the new card.
        StartCoroutine(reset(index, oldExp, newExp));
        // If any bag item has one of these five type ids, the method returns without the red-point
        // recheck. Only when none is found is the TacticalBook recheck requested.
        foreach (KeyValuePair<ushort, itemInfo> pair in GameData.Instance._roleInfo.dItem)
        {
            if (GameData.Instance.checkInBag(pair.Key))
            {
                if (pair.Value.itemCount.typeId == 11081 ||
                    pair.Value.itemCount.typeId == 11082 ||
                    pair.Value.itemCount.typeId == 11083 ||
                    pair.Value.itemCount.typeId == 11084 ||
                    pair.Value.itemCount.typeId == 11085)
                {
                    return;
                }
            }
        }
        Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.ld_recheck, new object[] { 
            new List<E_RedPointType>() { E_RedPointType.TacticalBook} });
    }
    IEnumerator reset(byte index,int oldExp,int newExp)
    {
        yield return null;
        // The level comes from the experience already stored in data.selfInfo.lsTactical, not from
        // newExp.
        int curLv = GameData.Instance.getTacticalLvByExp(data.selfInfo.lsTactical[index-1]);
        Transform _t = arr_Tacticals[index - 1].GetChild(0);
        _t.Find("Name").GetComponent<UISprite>().spriteName = "zf0" + index;
        _t.Find("Lv/Val").GetComponent<UILabel>().text = curLv.ToString();
        _t.Find("Lv").gameObject.SetActive(true);
        _t.Find("Des").GetComponent<UILabel>().text = GameData.Instance._ldb.getTacticalConfig(index, (short)curLv).allEffect;
        _t.Find("ExpBg/Exp").GetComponent<UITexture>().fillAmount = (float)data.selfInfo.lsTactical[index - 1] / GameData.Instance._ldb.getTacticalExp()[curLv];
        _t.Find("ExpBg/Val").GetComponent<UILabel>().text = data.selfInfo.lsTactical[index - 1] + "/" + GameData.Instance._ldb.getTacticalExp()[curLv];
        ushort BookTypeId = (ushort)(GameData.Instance._ldb.getConfigInfo().TacBookBegin + index-1);
        UISprite _usp = _t.transform.Find("Up").GetComponent<UISprite>();
        // The held-book check uses 11080 + index here. For example, slot 3 checks type id 11083.
        ushort typeId = (ushort)(11080 + index);
        if (GameData.Instance._roleInfo.getItemByTypeId(typeId).itemCount.count > 0)
        {
            _usp.spriteName = "zfxq_aj2";
        }
        else
        {
            _usp.spriteName = "zfxq_aj1";
        }
    }
    void Study(GameObject go, params object[] _param)
    {
        int index = (int)_param[0];
        // The book for slot index is TacBookBegin + index - 1, the same id initData assigned to
        // that slot.
        itemInfo _itemInfo = GameData.Instance._roleInfo.getItemByTypeId((ushort)(GameData.Instance._ldb.getConfigInfo().TacBookBegin + (index - 1)));
        if (_itemInfo.itemCount.count > 0)
        {
            // Sends a request to use the held book by its bag slot. The card is refreshed later
            // through cbTacExpChange when the experience-change command arrives.
            sendPack.UseTacticalBook(_itemInfo.slot, true, null);
        }
        else
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("背包中没有该阵法书");
        }
    }
}
