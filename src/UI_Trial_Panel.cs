/*
 * Presents the trial screen: up to three boss slots, the selected boss's description, coin and
 * experience rewards, remaining attempts, reward item icons and a start button. Awake caches child
 * transforms and wires clicks, while Start and initRes load textures. While shown, the panel
 * listens for the gd_trialBoss command: each cbTrialBoss call fills the next slot, records the
 * boss in dic_BossInfos and reselects the first recorded boss. Clicking a slot switches the
 * selection and rebuilds the reward icons, and the start button passes curBossIdx to the
 * startFight callback given in initData. onHide unregisters the listener and resets the slots and
 * state for the next show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UI_Trial_Panel : _baseUi
{
    UIPanel mainPanel;
    UIPanel childPanel;

    /// <summary>
    /// Template for reward icons; initUI sets its Bg frame texture, and setBossInfos clones it once
    /// per reward.
    /// </summary>
    public Transform itemPrefab;

    Transform bg;
    Transform info;
    Transform content;
    Transform reward;
    Transform btn_Close;
    Transform btn_Start;

    /// <summary>
    /// 敌人数组
    /// </summary>
    Transform[] arr_Enemy = new Transform[3];

    /// <summary>
    /// boss基本信息
    /// </summary>
    class bossinfo
    {
        /// <summary>
        /// idx is the boss id; Times is the number of attempts already used, which is subtracted
        /// from maxCount.
        /// </summary>
        public byte idx;
        public byte Times;

        public uint getCoin;
        public uint getExp;
        public List<ushort> getReward;
    }

    /// <summary>
    /// key为敌人Boss编号
    /// </summary>
    Dictionary<int, bossinfo> dic_BossInfos = new Dictionary<int, bossinfo>();

    /// <summary>
    /// 敌人基本信息
    /// </summary>
    public class enemyInfo
    {
        public uint id;
        public int coin;
        public int exp;
        public List<uint> items;
        public int count;
    }

    /// <summary>
    /// Reward icon clones under childPanel; enemyClick destroys and clears them before building a
    /// new boss's icons.
    /// </summary>
    List<GameObject> lsrewrds = new List<GameObject>();

    /// <summary>
    /// count is the remaining attempts for the selected boss, turn is the number of slots filled so
    /// far and so the next slot index, and maxCount is the number of attempts per boss.
    /// </summary>
    int count;
    int turn;
    int maxCount = 2;
    trial_DATA data;

    #region _base
    // Use this for initialization
    void Awake()
    {
        mainPanel = GetComponent<UIPanel>();
        childPanel = transform.Find("Rewards/rewards").GetComponent<UIPanel>();

        bg = transform.FindChild("Bg");
        info = transform.FindChild("Info");
        content = transform.FindChild("Content");
        reward = transform.FindChild("Rewards");
        btn_Close = transform.FindChild("Btn_Close/Icon");
        btn_Start = transform.FindChild("Btn_Start");

        for (int i = 0; i < 3; i++)
        {
            arr_Enemy[i] = content.FindChild(i.ToString());
            // All three slots share one handler, which tells them apart by the slot's name.
            UIEventListener.Get(arr_Enemy[i].gameObject).SetHande(enemyClick);
        }

        UIEventListener.Get(btn_Start).SetHande(fightClick);
        UIEventListener.Get(btn_Close).SetHande(closeClick);
    }


    // Use this for initialization
    void Start()
    {
        initUI();
    }




    void initUI()
    {
        // These decorative loads are not awaited; only the loads in initRes gate cb_finished.
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_tm", null, delegate(Texture x, System.Object i)
        {
            bg.FindChild("BottomBg/Left").GetComponent<UITexture>().mainTexture = x;
            bg.FindChild("BottomBg/Right").GetComponent<UITexture>().mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_gz", null, delegate(Texture x, System.Object i)
        {
            info.GetComponent<UITexture>().mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_dg", null, delegate(Texture x, System.Object i)
        {
            content.FindChild("Bg_Light").GetComponent<UITexture>().mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_gq", null, delegate(Texture x, System.Object i)
        {
            content.FindChild("Bg_Light/Bg").GetComponent<UITexture>().mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_tt", null, delegate(Texture x, System.Object i)
        {
            reward.FindChild("Bg").GetComponent<UITexture>().mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/zhan_value", null, delegate(Texture x, System.Object i)
        {
            reward.FindChild("Bg/Light").GetComponent<UITexture>().mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, delegate(Texture x, System.Object i)
        {
            itemPrefab.FindChild("Bg").GetComponent<UITexture>().mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_slwc", null, delegate(Texture x, System.Object i)
        {
            for (int j = 0; j < arr_Enemy.Length; j++)
            {
                arr_Enemy[j].FindChild("Finish").GetComponent<UITexture>().mainTexture = x;
            }
        });

        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate(UIAtlas t, object i) 
        {
            reward.FindChild("Coin").GetComponent<UISprite>().atlas = t;
            reward.FindChild("Exp").GetComponent<UISprite>().atlas = t;
            btn_Close.GetComponent<UISprite>().atlas = t;
            btn_Close.parent.GetComponent<UISprite>().atlas = t;
        }); 


        // Fonts are assigned synchronously from GameData, not loaded.
        content.FindChild("Info/Val").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        reward.FindChild("Coin/Val").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        reward.FindChild("Exp/Val").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        reward.FindChild("Count").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
        reward.FindChild("Count/Val").GetComponent<UILabel>().trueTypeFont = GameData.Instance._font2;
    }

    public struct trial_DATA
    {
        /// <summary>
        /// 开启挑战按钮
        /// </summary>
        public Action<byte> startFight;
    }

    public override void initData(System.Object _data)
    {
        // Only startFight is carried; the cast throws for any other type.
        data = (trial_DATA)_data;
    }
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_bj", null, delegate(Texture x, System.Object o) {
            bg.FindChild("Bg").GetComponent<UITexture>().mainTexture = x;

            // The second texture is requested only after the first arrives, so cb_finished fires
            // once both backgrounds are set.
            resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_di", null, delegate(Texture y, object o2) {
                bg.FindChild("BottomBg").GetComponent<UITexture>().mainTexture = y;
                cb_finished.Invoke(this);
            });
        });

    }
    #endregion

    void fightClick(GameObject go, params System.Object[] _params)
    {
        // count reflects the selected boss through setBossInfos; at zero or below, a message box
        // is shown instead of starting the fight.
        if (count <= 0)
        {
            UI_MsgBox.Instance.NewBox("次数已用完");
            return;
        }

        if (data.startFight != null)
            data.startFight.Invoke(curBossIdx);
    }

    void enemyClick(GameObject go, params System.Object[] _params)
    {
        // Clicking the already selected slot returns early, so its reward icons are not rebuilt.
        if (curBossIdx.ToString() == go.name)
        {
            Debug.Log("curBossIdx:" + curBossIdx + " go:" + go.name);
            return;
        }
        for (int i = 0; i < lsrewrds.Count; i++)
        {
            GameObject.Destroy(lsrewrds[i]);
        }
        lsrewrds.Clear();

        // The description key prefixes "2001" to the slot name, e.g. a slot named "3" gives
        // "20013", parsed as 20013.
        content.FindChild("Info/Val").GetComponent<UILabel>().text = GameData.Instance._ldb.getShilianBossDes(ushort.Parse("2001" + go.name));
        curBossIdx = (byte)dic_BossInfos[int.Parse(go.name)].idx;
        count = maxCount - dic_BossInfos[int.Parse(go.name)].Times;
        setBossInfos(dic_BossInfos[int.Parse(go.name)]);
    }
    void closeClick(GameObject go, params System.Object[] _params)
    {
        uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_TRIAL);
    }

    void reSetEnemys()
    {
        // Each slot i returns to position i and copies position, scale and alpha from its
        // RotationUI reference tran i, undoing whatever arrangement the last show left.
        arr_Enemy[0].GetComponent<RotationUI>().thePos = ThisPos.pos0;
        arr_Enemy[0].localPosition = arr_Enemy[0].GetComponent<RotationUI>().tran0.localPosition;
        arr_Enemy[0].localScale = arr_Enemy[0].GetComponent<RotationUI>().tran0.localScale;
        arr_Enemy[0].GetComponent<UITexture>().alpha = arr_Enemy[0].GetComponent<RotationUI>().tran0.GetComponent<UITexture>().alpha;

        arr_Enemy[1].GetComponent<RotationUI>().thePos = ThisPos.pos1;
        arr_Enemy[1].localPosition = arr_Enemy[1].GetComponent<RotationUI>().tran1.localPosition;
        arr_Enemy[1].localScale = arr_Enemy[1].GetComponent<RotationUI>().tran1.localScale;
        arr_Enemy[1].GetComponent<UITexture>().alpha = arr_Enemy[1].GetComponent<RotationUI>().tran1.GetComponent<UITexture>().alpha;

        arr_Enemy[2].GetComponent<RotationUI>().thePos = ThisPos.pos2;
        arr_Enemy[2].localPosition = arr_Enemy[2].GetComponent<RotationUI>().tran2.localPosition;
        arr_Enemy[2].localScale = arr_Enemy[2].GetComponent<RotationUI>().tran2.localScale;
        arr_Enemy[2].GetComponent<UITexture>().alpha = arr_Enemy[2].GetComponent<RotationUI>().tran2.GetComponent<UITexture>().alpha;

    }


    private void cbTrialBoss(object[] cmd)
    {
        // cmd[0] is the boss id and cmd[1] the attempts used, both unboxed as bytes, so any other
        // boxed type makes the cast throw.
        byte _bossId = (byte)cmd[0];
        byte _times = (byte)cmd[1];
        uint _coin = GameData.Instance._ldb.getTrialInfo(_bossId).coin;
        uint _exp = GameData.Instance._ldb.getTrialInfo(_bossId).exp;
        List<ushort> _itemLst = GameData.Instance._ldb.getTrialInfo(_bossId).rewardList;
        // Only ids 1 to 5 fill a slot, each with its own texture; Dictionary.Add throws if the
        // same id arrives twice before onHide resets the dictionary.
        switch (_bossId)
        {
            case 1:
                // turn is passed as user data so the callback writes to the slot that was current
                // at request time, even though turn has moved on by the time the texture arrives.
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_04", turn, delegate(Texture x, System.Object j)
                {
                    arr_Enemy[(int)j].GetComponent<UITexture>().mainTexture = x;
                });
                arr_Enemy[turn].name = _bossId.ToString();
                dic_BossInfos.Add(_bossId, new bossinfo { idx = _bossId, Times = _times, getCoin = _coin, getExp = _exp, getReward = _itemLst });
                turn++;
                break;
            case 2:
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_02", turn, delegate(Texture x, System.Object j)
                {
                    arr_Enemy[(int)j].GetComponent<UITexture>().mainTexture = x;
                });
                arr_Enemy[turn].name = _bossId.ToString();
                dic_BossInfos.Add(_bossId, new bossinfo { idx = _bossId, Times = _times, getCoin = _coin, getExp = _exp, getReward = _itemLst });
                turn++;

                break;
            case 3:
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_01", turn, delegate(Texture x, System.Object j)
                {
                    arr_Enemy[(int)j].GetComponent<UITexture>().mainTexture = x;
                });
                arr_Enemy[turn].name = _bossId.ToString();
                dic_BossInfos.Add(_bossId, new bossinfo { idx = _bossId, Times = _times, getCoin = _coin, getExp = _exp, getReward = _itemLst });
                turn++;
                break;
            case 4:
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_05", turn, delegate(Texture x, System.Object j)
                {
                    arr_Enemy[(int)j].GetComponent<UITexture>().mainTexture = x;
                });
                arr_Enemy[turn].name = _bossId.ToString();
                dic_BossInfos.Add(_bossId, new bossinfo { idx = _bossId, Times = _times, getCoin = _coin, getExp = _exp, getReward = _itemLst });
                turn++;
                break;
            case 5:
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/trial/sl_03", turn, delegate(Texture x, System.Object j)
                {
                    arr_Enemy[(int)j].GetComponent<UITexture>().mainTexture = x;
                });
                arr_Enemy[turn].name = _bossId.ToString();
                dic_BossInfos.Add(_bossId, new bossinfo { idx = _bossId, Times = _times, getCoin = _coin, getExp = _exp, getReward = _itemLst });
                turn++;
                break;
            default:
                break;
        }

        // Every call reselects the first value in dic_BossInfos, rewriting the description, the
        // reward labels and curBossIdx.
        content.FindChild("Info/Val").GetComponent<UILabel>().text = GameData.Instance._ldb.getShilianBossDes(ushort.Parse("2001" + dic_BossInfos.Values.First().idx));
        setBossInfos(dic_BossInfos.Values.First());
        curBossIdx = (byte)dic_BossInfos.Values.First().idx;

        // Marks the slot just filled as finished when no attempts remain, e.g. Times 2 gives 2 - 2
        // = 0.
        arr_Enemy[turn - 1].Find("Finish").gameObject.SetActive(maxCount - _times == 0);

        // While only one boss has been received, the two side slots are hidden; from the second
        // call on they are shown.
        arr_Enemy[1].gameObject.SetActive(turn != 1);
        arr_Enemy[2].gameObject.SetActive(turn != 1);
    }

    byte curBossIdx = 0;
    void setBossInfos(bossinfo dicVal)
    {
        reward.FindChild("Coin/Val").GetComponent<UILabel>().text = dicVal.getCoin.ToString();
        reward.FindChild("Exp/Val").GetComponent<UILabel>().text = dicVal.getExp.ToString();
        

        // e.g. Times 1 shows "1/2" and sets count to 1, which fightClick checks.
        reward.FindChild("Count/Val").GetComponent<UILabel>().text = (maxCount - dicVal.Times) + "/" + maxCount;
        count = maxCount - dicVal.Times;

        for (int i = 0; i < dicVal.getReward.Count; i++)
        {
            GameObject go = GameObject.Instantiate(itemPrefab.gameObject) as GameObject;
            lsrewrds.Add(go);
            go.transform.SetParent(childPanel.transform);
            // Icons are spaced 86 apart from -128, giving x = -128, -42, 44 and 130 for four
            // rewards.
            go.transform.localPosition = new Vector3(-128 + i * 86, 0, 0);
            go.transform.localScale = Vector3.one;
            // The clone is passed as user data and shown only once its icon is loaded; it also
            // becomes pressable then.
            resLoad.Instance.loadResAsync<Texture>("Icon/item/" + dicVal.getReward[i], go, delegate(Texture x, System.Object j)
            {
                (j as GameObject).GetComponent<UITexture>().mainTexture = x;
                (j as GameObject).GetComponent<UITexture>().MakePixelPerfect();
                (j as GameObject).gameObject.SetActive(true);
                //点击查看道具信息
                UIEventListener.Get((j as GameObject).gameObject).onPress = itemInfOnPress;
            });
        }
        // With fewer than four rewards, a blank icon is placed at x = 130, the fourth icon's
        // position (-128 + 3 × 86).
        if (dicVal.getReward.Count < 4)
        {
            GameObject go = GameObject.Instantiate(itemPrefab.gameObject) as GameObject;
            lsrewrds.Add(go);
            go.transform.SetParent(childPanel.transform);
            go.transform.localPosition = new Vector3(40 + 90, 0, 0);
            go.transform.localScale = Vector3.one;
            go.GetComponent<UITexture>().mainTexture = null;
            go.GetComponent<UITexture>().MakePixelPerfect();
            go.gameObject.SetActive(true);
        }
    }

    public override void onHide()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_trialBoss, this.cbTrialBoss);

        reSetEnemys();
        turn = 0;
        curBossIdx = 0;
        // A fresh dictionary lets the next show's Add calls start empty, and turn 0 makes slots
        // fill from the first again.
        dic_BossInfos = new Dictionary<int, bossinfo>();
    }
    private void itemInfOnPress(GameObject go, bool flag)
    {
        // The texture's name is taken as the item type id, which matches the "Icon/item/" + id
        // path it was loaded from.
        ushort _typeId = ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);
        if (flag)
        {
            uiMgr.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (ui) =>
             {
                 UI_SmallPopInfo_Panel.SmallPopInfoStruct spis = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                 spis.typeId = _typeId;
                 ui.initData(spis);
                 Vector3 pos = go.transform.position;
                 // The popup is offset left and up from the icon in world units.
                 ui.transform.position = new Vector3(pos.x - 0.5f, pos.y + 0.27f, pos.z);
             });
        }
        else
        {
            // Releasing the press closes the popup again.
            uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }

    public override void onShow()
    {
        // Registration holds only while shown, so boss data sent while the panel is hidden is not
        // handled here.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_trialBoss, this.cbTrialBoss);
    }

    public override void setSortOrder(int sortOrder)
    {
        mainPanel.sortingOrder = sortOrder;
        // Depth is one above the sorting order, and the child panel sits one above the main panel
        // in both, so reward icons draw over the main panel.
        mainPanel.depth = sortOrder + 1;

        childPanel.sortingOrder = mainPanel.sortingOrder + 1;
        childPanel.depth = mainPanel.depth + 1;
    }
}
