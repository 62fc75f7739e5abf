/*
 * Shows the player's practice progress as six slots of the current stage on one of four
 * job-specific views, with the cost, a progress bar and a level description, and plays Spine
 * effects when a level is gained. Awake caches child transforms, Start loads textures and wires
 * buttons, and initRes creates the Spine effects through chained async loads. initData then
 * derives lv, lvIdx, bigLevel and lightNum from the practice count and fills the view. Study
 * clicks go to the caller's callback; the server reply reaches cbPractice, registered in onShow
 * and removed in onHide, which recomputes those fields and animates the newly lit slot while
 * isPlayAnim blocks further clicks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using structDefine;

/// <summary>
/// setSortOrder, initData, initRes, onShow and onHide override _baseUi; closing goes through uiMgr
/// under UI_TYPE.UI_KONGFU.
/// </summary>
public class UI_KongFuStudy_Panel : _baseUi
{
    /// <summary>
    /// Passed to initData as an object and unboxed there. selfInfo supplies the job, the practice
    /// count and the item slots, and btn_Study is called from studyClick.
    /// </summary>
    public struct KONGFU_DATA
    {
        public getRoleInfo selfInfo;                           // 玩家角色信息
        /// <summary>
        /// Receives the slot of the practice item and the number of units to buy with diamonds, or
        /// 0 when the item is held.
        /// </summary>
        public Action<ushort, ushort> btn_Study;               // 学习按钮点击Func
    };
    
    UIPanel mainPanel;                  // 主界面的UIPanel
    Transform underBg;                  // 作为主面板下层的背景层
    Transform topBg;                    // 作为主面板顶部装饰用的Bg
    Transform bottomBg;                 // 作为主面板底部装饰用的Bg
    Transform titleBg;                  // 标"武学修炼",作为标题栏的bg层
    Transform content;                  // 内容层
    Transform weaponJJ;                 // 外攻武学View
    Transform weaponFY;                 // 法术武学View
    Transform weaponSR;                 // 输送武学View
    Transform weaponYH;                 // 医护武学View
    Transform effectDes;                // 当前单级属性名称
    Transform desLab;                   // 当前属性描述
    Transform costItem;                 // 消耗道具的Icon
	Transform costItemVal;		        // 消耗道具的已有值及其需要值
    Transform slide;                    // 带有slide效果的sprite
    Transform btn_Study;                // 学习按钮
    Transform btn_Close;                // 关闭按钮
    Transform lightCircle;              // 选中等级光圈
    /// <summary>
    /// successSp is parented here in initRes.
    /// </summary>
    public Transform spinePos;          // 成功特效挂点
    /// <summary>
    /// Reparented under a bone of successSp in cbPractice; its child "lab" shows the new level's
    /// description.
    /// </summary>
    public Transform lab;               // 升级属性描述lab

    /// <summary>
    /// Assigned in the inspector; setSortOrder places all four above the main panel.
    /// </summary>
    public UIPanel ctPanel1;            // 外攻武学特效层
    public UIPanel ctPanel2;            // 法术武学特效层
    public UIPanel ctPanel3;            // 输送武学特效层
    public UIPanel ctPanel4;            // 医护武学特效层

    /// <summary>
    /// Filled by initData from the active job view's children named "0" to "5". Index i is both the
    /// slot within the current stage and the value levelClick receives.
    /// </summary>
    Transform[] levels = new Transform[6];      // 武学修炼的等级，因为是分大阶段显示每种武学的每个阶级只有6级，所以只有6个等级。
    List<ldbDefine.weaponLearnConfig.weaponLearn> haveLearn = new List<ldbDefine.weaponLearnConfig.weaponLearn>(); // 已经修炼的属性，List中存放的属性都是已经修炼过的
    /// <summary>
    /// Replaced as a whole in initData; cbPractice and studyClick read its practiceCount, job and
    /// item slots.
    /// </summary>
    KONGFU_DATA data = new KONGFU_DATA();   // 参数结构体
    /// <summary>
    /// Reassigned in initData. lsWeapinLearnConfig is indexed by level, and price is multiplied by
    /// the missing units in studyClick.
    /// </summary>
    ldbDefine.weaponLearnConfig configInfo =new ldbDefine.weaponLearnConfig();    // 武学修炼相关配置数据
    SpinePlugin spLine;                     // 等级攀升线Spine
    /// <summary>
    /// spCircle and canCircle are two instances of the same wxcircle prefab: spCircle plays the
    /// one-shot anim_2 on a newly lit slot, and canCircle loops anim_3 on the next slot to learn.
    /// </summary>
    SpinePlugin spCircle;                   // 成功修炼后的Spine特效
    SpinePlugin canCircle;                  // 可修炼特效Spine
    SpinePlugin successSp;                  // 升级成功后特效
    SpinePlugin spLevel;                    // 大阶升级特效
    const int MAXLEVEL = 6;                 // 显示等级数
    const short MAX = 30;                   // 总等级数
    short lv;                               // 修炼等级
    /// <summary>
    /// Config index of the level being worked on: lv itself, or 29 when lv is 30, so the top level
    /// reuses the entry at index 29.
    /// </summary>
    short lvIdx;
    /// <summary>
    /// Computed as lv / 6 with integer division: lv 0..5 gives 0, lv 6..11 gives 1, and lv 30 gives
    /// 5.
    /// </summary>
    int bigLevel;                           // 修炼大阶级
    /// <summary>
    /// Counts the lit slots in the current stage: lv % 6, except 6 at lv 30 so that the last stage
    /// shows full. For example, lv 13 gives 1 and lv 12 gives 0.
    /// </summary>
    int lightNum;                           // 已修炼的武学总数
    Action<ushort, ushort> func_Study;      // 修炼按钮点击回调
    /// <summary>
    /// Set true in cbPractice when a level is gained and cleared by the final anim_2 callback;
    /// studyClick refuses while it is set.
    /// </summary>
    bool isPlayAnim;                        // 修炼是否播完

	/// <summary>
	/// Paths must match the prefab hierarchy. Transform.Find returns null for a missing child, and
	/// later calls on that child would throw.
	/// </summary>
	void Awake()
    {
        // 初始化UIPanel
        mainPanel = transform.GetComponent<UIPanel>();
        underBg = transform.Find("Bg/underBg");
        topBg = transform.Find("Bg/Top");
        bottomBg = transform.Find("Bg/Bottom");
        titleBg = transform.Find("Bg/Top/titleBg");
        content = transform.Find("Content");
        weaponJJ = content.Find("WeaponJJ");
        weaponFY = content.Find("WeaponFY");
        weaponSR = content.Find("WeaponSR");
        weaponYH = content.Find("WeaponYH");
        effectDes = content.Find("Effect/EffectDes");
        desLab = content.Find("Des/DesLab");
        costItem = content.Find("Cost/Frame/Icon");
		costItemVal = content.Find("Cost/Val");
        btn_Study = content.Find("Btn_Study");
        btn_Close = transform.Find("Btn_Close");
        lightCircle = content.Find("lightCircle");
        slide = content.Find("Cost/slide");
	}

    void Start()
    {
        // Runs after Awake, so every transform that initUI's callbacks touch is already cached.
        initUI();
    }

	/// <summary>
	/// The texture loads are async, and each callback only assigns its own texture, so their
	/// completion order does not matter.
	/// </summary>
	void initUI()
    {
        // load图片
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/shared/zhezhao", null, (UnityEngine.Texture x, object i) =>
        {
            transform.Find("Mask").GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/kongfustudy/wxxl_di", null, (UnityEngine.Texture x,object i) =>
        {
            underBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/shared/kuangs1", null, (UnityEngine.Texture x,object i) =>
        {
            topBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/shared/kuangx1", null, (UnityEngine.Texture x,object i) =>
        {
            bottomBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/shared/titleb", null, (UnityEngine.Texture x,object i) =>
        {
            titleBg.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/kongfustudy/wxxl_jj", null, (UnityEngine.Texture x,object i) =>
        {
            weaponJJ.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/kongfustudy/wxxl_fy", null, (UnityEngine.Texture x,object i) =>
        {
            weaponFY.GetComponent<UITexture>().mainTexture = x;
		});
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/kongfustudy/wxxl_sr", null, (UnityEngine.Texture x,object i) =>
        {
            weaponSR.GetComponent<UITexture>().mainTexture = x;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/kongfustudy/wxxl_yh", null, (UnityEngine.Texture x,object i) =>
        {
            weaponYH.GetComponent<UITexture>().mainTexture = x;
        });
        // 消耗道具的边框
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/itemkuang4", null, (UnityEngine.Texture x, object i) =>
        {
            content.Find("Cost/Frame").GetComponent<UITexture>().mainTexture = x;
        });
        // 关闭按钮
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas t,object p)=>
        {
            btn_Close.GetComponent<UISprite>().atlas = t;
        });
        // 设置字体大小
        setFont(transform);
        // 添加按钮事件
        UIEventListener.Get(btn_Close).SetHande(closeClick);
        UIEventListener.Get(btn_Study).SetHande(studyClick);
        BtnGuideRegisterMgr.Instance.Register(btn_Study.gameObject, "10032,0");
        BtnGuideRegisterMgr.Instance.Register(btn_Close.gameObject, "10032,1");
        // Press shows the item popup and release closes it; see itemInfOnPress.
        UIEventListener.Get(costItem).onPress = itemInfOnPress;
    }

    /// <summary>
    /// Layers everything relative to sortOrder: the main panel at depth +1 and order +0, the job
    /// effect panels at depth +4 and order +3, spLevel at +2 and successSp at +10. For example,
    /// sortOrder 100 gives 100, 103, 102 and 110.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        // 主面板UIPanel深度设置
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;
        ctPanel1.depth = sortOrder + 4;
        ctPanel1.sortingOrder = sortOrder + 3;
        ctPanel2.depth = sortOrder + 4;
        ctPanel2.sortingOrder = sortOrder + 3;
        ctPanel3.depth = sortOrder + 4;
        ctPanel3.sortingOrder = sortOrder + 3;
        ctPanel4.depth = sortOrder + 4;
        ctPanel4.sortingOrder = sortOrder + 3;
        // SPine特效sortOrder设置
        if (successSp != null)
        {
            successSp.SetSortOrder(sortOrder + 10);
        }
        if (spLevel != null)
        {
            spLevel.SetSortOrder(sortOrder + 2);
        }
    }

    public override void initData(object _data)
    {
        // The unboxing cast throws if _data is not a KONGFU_DATA.
        data = (KONGFU_DATA)_data;
        func_Study = data.btn_Study;

        configInfo = Common.Singleton<GameData>.Instance._ldb.getWeaponLearnConfig();
        // 玩家修炼等级Idx
        lv = Common.Singleton<GameData>.Instance.getWeaponLearnLv(data.selfInfo.practiceCount);
        // Clamps the top level 30 to 29, so the config lookups below use the last level's entry.
        lvIdx = lv == 30 ? (short)(lv - 1) : lv;
        // 当前等级的显示的最大值
        bigLevel = lv / 6;
        UnityEngine.Debug.Log("lv: " + lv + "----" + bigLevel);
        // 当前修炼到的级数
        lightNum = ((lv == 30) ? 6 : (lv % 6));
        // 等级提升的特效位置
        spLevel.transform.localPosition = new UnityEngine.Vector3(-126, 54.8f,0);

        #region 分职业显示UI
        // Only the view matching the job is shown, and only its slots go into levels. With an
        // unmatched job, levels keeps its earlier contents.
        switch (data.selfInfo.job)
        {
            case dataDefine.JOB.JOB_JJ:
                weaponJJ.gameObject.SetActive(true);
                // Slots 0..lightNum-1 get the lit sprite; the remaining slots keep the sprite they
                // already had.
                for (int i = 0; i < lightNum; i++)          // 已修炼级数点亮
                {
                    weaponJJ.Find("ctPanel1/"+i).GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                }
                for (int i = 0; i < MAXLEVEL; i++)          // 等级添加事件
                {
                    levels[i] = weaponJJ.Find("ctPanel1/"+i);
                    // i is passed as the extra handler argument and arrives in levelClick as
                    // _params[0].
                    UIEventListener.Get(levels[i]).SetHande(levelClick, i);
                }
                break;
            case dataDefine.JOB.JOB_FY:
                weaponFY.gameObject.SetActive(true);
                for (int i = 0; i < lightNum; i++)
                {
                    weaponFY.Find("ctPanel2/"+i).GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                }
                for (int i = 0; i < MAXLEVEL; i++)
                {
                    levels[i] = weaponFY.Find("ctPanel2/"+i);
                    UIEventListener.Get(levels[i]).SetHande(levelClick, i);
                }
                break;
            case dataDefine.JOB.JOB_SR:
                weaponSR.gameObject.SetActive(true);
                for (int i = 0; i < lightNum; i++)
                {
                    weaponSR.Find("ctPanel3/"+i).GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                }
                for (int i = 0; i < MAXLEVEL; i++)
                {
                    levels[i] = weaponSR.Find("ctPanel3/" + i);
                    UIEventListener.Get(levels[i]).SetHande(levelClick, i);
                }
                break;
            case dataDefine.JOB.JOB_YH:
                weaponYH.gameObject.SetActive(true);
                for (int i = 0; i < lightNum; i++)
                {
                    weaponYH.Find("ctPanel4/"+i).GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                }
                for (int i = 0; i < MAXLEVEL; i++)
                {
                    levels[i] = weaponYH.Find("ctPanel4/" + i);
                    UIEventListener.Get(levels[i]).SetHande(levelClick, i);
                }
                break;
            default:
                break;
        }

        #endregion

        // The progress text and fill use the requirement of the level being worked on. For
        // example, practiceCount 3 and needItem.count 10 give "3/10" and a fill of 0.3.
        int needVal = configInfo.lsWeapinLearnConfig[lvIdx].needItem.count;
        int have = data.selfInfo.practiceCount;
		costItemVal.GetComponent<UILabel>().text=have+"/"+needVal;

		float amount = (float)(have) / needVal;
		slide.GetComponent<UISprite>().fillAmount = amount;

		// A null go shows the details without moving the selection ring. For example, lv 13 gives
		// lightNum 1, which levelClick maps to config index 13.
		levelClick(null,lightNum);        // 显示武学修炼详细信息

        // When the stage is full (lightNum 6, reached only at lv 30) there is no next slot.
        // Otherwise canCircle loops on levels[lightNum], the next slot to learn.
        if (lightNum < 6)
        {
            // 创建光圈
            canCircle.SetSortOrder(mainPanel.sortingOrder + 5);
            canCircle.transform.parent = levels[lightNum];
            canCircle.transform.localPosition = new UnityEngine.Vector3(-3.6f, 2.5f, 0);
            canCircle.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
            // Spine objects parented under these UI transforms are scaled by 100, as are the other
            // effects in this class.
            canCircle.transform.localScale = UnityEngine.Vector3.one * 100;
            canCircle.gameObject.SetActive(true);
            canCircle.play(new SPINE_PLUGIN_ANIM_INFO
            {
                loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                anim_set = new string[] { "anim_3" }
            });
        }

        // 升级到大等级播放等级提升特效
        if (bigLevel > 0)   // 大于0级播特效
        {
            // Builds the name from "t_w", the job's numeric value, "_" and the stage; for example,
            // job value 2 at stage 3 gives "t_w2_3". cbPractice uses the "w" prefix for the same
            // stage.
            string str_anim = "t_w" + (byte)Common.Singleton<GameData>.Instance._roleInfo.job + "_" + bigLevel;
            spLevel.gameObject.SetActive(true);
            spLevel.play(new SPINE_PLUGIN_ANIM_INFO
            {
                loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                callback = (string n) =>
                {
                },
                anim_set = new string[] { str_anim }
            });
        }
    }

    /// <summary>
    /// The loads run strictly in sequence, each one inside the previous callback, and cb_finished
    /// fires only after the last. Every Spine field is therefore set once the caller is notified.
    /// Layer 5 is Unity's built-in UI layer, and each instance starts inactive.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // 等级线
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/wxxl/wxline", null, (SpinePlugin line, object _line) =>
        {
            spLine = UnityEngine.Object.Instantiate<SpinePlugin>(line);
            spLine.transform.parent = transform;
            spLine.gameObject.layer = 5;
            spLine.gameObject.SetActive(false);
            // 等级点光圈特效
            Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/wxxl/wxcircle", null, (SpinePlugin circle,object _circle)=>
            {
                spCircle = UnityEngine.Object.Instantiate<SpinePlugin>(circle);
                spCircle.transform.parent = transform;
                spCircle.gameObject.layer = 5;
                spCircle.gameObject.SetActive(false);
                // 带光圈特效
                canCircle = UnityEngine.Object.Instantiate<SpinePlugin>(circle);
                canCircle.transform.parent = transform;
                canCircle.gameObject.layer = 5;
                canCircle.gameObject.SetActive(false);
                // 武学修炼成功版特效
                Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/wxxl/yxcg", null, (SpinePlugin success, object _success) =>
                {
                    successSp = UnityEngine.Object.Instantiate<SpinePlugin>(success);
                    // Parented to spinePos at 100 times scale; cbPractice attaches lab to one of
                    // its bones and scales lab by 0.01 to offset this.
                    successSp.transform.parent = spinePos;
                    successSp.transform.localPosition = UnityEngine.Vector3.zero;
                    successSp.transform.localScale = UnityEngine.Vector3.one * 100;
                    successSp.gameObject.layer = 5;
                    successSp.gameObject.SetActive(false);
                    Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/wxxl/wxlevel", null, (SpinePlugin level, object _level) =>
                    {
                        spLevel = UnityEngine.Object.Instantiate<SpinePlugin>(level);
                        // Placed under content; initData sets its local position.
                        spLevel.transform.parent = content;
                        spLevel.gameObject.layer = 5;
                        spLevel.transform.localScale = UnityEngine.Vector3.one * 100;
                        spLevel.gameObject.SetActive(false);

                        // Reports this panel only after all four instances exist.
                        cb_finished(this);
                    });
                });
            });
        });
    }

    /// <summary>
    /// Returns before sending in three cases: an animation is still playing, the top level is
    /// reached, or the player declines or cannot afford a diamond top-up.
    /// </summary>
    void studyClick(UnityEngine.GameObject go, object[] _params)
    {
        if(isPlayAnim)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("操作频繁");
            return;
        }

        // At the top level, lv equals the number of config entries, so no further entry exists to
        // learn.
        if(lv == configInfo.lsWeapinLearnConfig.Count)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("修炼等级已达最高");
            return;
        }
		

		structDefine.itemInfo itemCur;
		// Gets the requirement of the level being worked on: the item type to consume and the
		// total count needed.
		ushort needId = configInfo.lsWeapinLearnConfig[lvIdx].needItem.typeId;
		int needVal = configInfo.lsWeapinLearnConfig[lvIdx].needItem.count;

		// Progress toward that requirement comes from the role's practice count, not from the item
		// stack.
		short haveVal=data.selfInfo.practiceCount;
		itemCur = Common.Singleton<GameData>.Instance._roleInfo.getItemByTypeId(needId);
        // Only an item count of zero takes the diamond path; any nonzero stack goes straight to
        // the callback with 0.
        if(itemCur.itemCount.count ==0)
        {
			// The cost is price times the missing units; for example, price 5, need 10 and have 3
			// give 35. The first lambda handles confirm and the second handles cancel.
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("材料不足,是否花费"+configInfo.price*(needVal-haveVal)+"元宝", (x) =>
			{
                // The slot is read from data.selfInfo, while itemCur came from GameData's role
                // info.
                structDefine.itemInfo info = data.selfInfo.getItemByTypeId(needId);// 记录下消耗道具的slot
                int val = needVal - haveVal;
                x.Close();
                //材料数不足改为元宝补足
                if (Common.Singleton<GameData>.Instance._roleInfo.diamond< configInfo.price*(needVal-haveVal))
                {
					Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足");
					return;
                }
				if (func_Study != null)
				{
					// val is the missing unit count, 7 in the example above, narrowed to ushort.
					func_Study(info.slot, (ushort)val);      // 需消耗的道具仍为武学修炼道具，剩余材料个数 = 当前配置中需要数量 - 已修炼的进度。
				}
			}, (y) =>
			{
				y.Close();
			});
		}
        else
		{
			structDefine.itemInfo info = data.selfInfo.getItemByTypeId(needId);// 记录下消耗道具的slot
			if (func_Study != null)
			{
				// Passes 0 where the diamond path passes the missing count.
				func_Study(info.slot, (ushort)0);      // 需消耗的道具仍为武学修炼道具
			}
		}
    }

    void closeClick(UnityEngine.GameObject go,object[] _params)
    {
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_KONGFU);
    }

    /// <summary>
    /// Shows the name, description and cost icon of one level. The config index is 6 times the
    /// stage plus the slot. At stage 5, reached only at lv 30, the base drops to 24, so the slots
    /// show entries 24..29. For example, stage 5 slot 6 gives 30, clamped to 29, while stage 2 slot
    /// 3 gives 15.
    /// </summary>
    void levelClick(UnityEngine.GameObject go,params object[] _params)
    {
        int info = (int)_params[0];
        int levelIdx = 0;

        // 测试用配置
        if (bigLevel == 5)      // 最高等级的显示 495, 两个五阶
        {
            levelIdx = 6 * (bigLevel - 1) + info;
        }
        else
        {
            levelIdx = 6 * bigLevel + info;
        }
        levelIdx = levelIdx == 30 ? levelIdx - 1 : levelIdx;

        effectDes.GetComponent<UILabel>().text = configInfo.lsWeapinLearnConfig[levelIdx].name;
        desLab.GetComponent<UILabel>().text = configInfo.lsWeapinLearnConfig[levelIdx].des;

        // The icon path ends in the numeric type id, which itemInfOnPress later parses back from
        // the texture's name.
        Common.Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + configInfo.lsWeapinLearnConfig[levelIdx].needItem.typeId, null, (UnityEngine.Texture x, object y) =>
        {
            costItem.GetComponent<UITexture>().mainTexture = x;
        });

        // Only real clicks move the selection ring; calls with a null go, from initData and
        // cbPractice, leave it where it is.
        if (go != null)
        {
            //等级选框的位置
            lightCircle.SetParent(go.transform);
            lightCircle.localPosition = new UnityEngine.Vector3(-1, 2, 0);
            lightCircle.gameObject.SetActive(true);
        }
    }

    // 修炼成功回调
    void cbPractice(System.Object[] cmd)
    {
        // cmd[0] must be a boxed short; the unboxing cast throws on any other type.
        short practiceInf = (short)cmd[0];
        short preLv = lv;
        lv = Common.Singleton<GameData>.Instance.getWeaponLearnLv(practiceInf);
        lvIdx = lv == 30 ? (short)(lv - 1) : lv;
        // A level counts as gained only when the recomputed lv differs. A reply with an unchanged
        // lv only refreshes the details, text and bar.
        bool isPreLvUp = preLv==lv?false:true;
        int preBigLevel = bigLevel;
        bigLevel = lv / 6;
        // True when the reply enters a new stage; for example, lv 11 to 12 moves bigLevel from 1
        // to 2.
        bool isPreBigLvUp = preBigLevel == bigLevel ? false : true;

        lightNum = lv == 30 ? 6 : lv % 6;

        // Hides the selection ring, since the details below are reset to the level being worked
        // on.
        lightCircle.gameObject.SetActive(false);
        levelClick(null,lightNum);        // 显示武学修炼详细信息

        // Hides a lighting effect left over from an earlier reply before a new one may start.
        if (spCircle.gameObject.activeInHierarchy)
        {
            spCircle.gameObject.SetActive(false);
        }

		// The progress text and bar are rebuilt from data.selfInfo.practiceCount and the
		// requirement at the new lvIdx.
		int needVal = configInfo.lsWeapinLearnConfig[lvIdx].needItem.count;
		int have = data.selfInfo.practiceCount;
		costItemVal.GetComponent<UILabel>().text=have+"/"+needVal;

		float amount = (float)(have) / needVal;
		slide.GetComponent<UISprite>().fillAmount = amount;

        if (isPreLvUp)
        {
            List<ldbDefine.weaponLearnEffectConfig> effects = new List<ldbDefine.weaponLearnEffectConfig>();
            // The job's line table: cases 2 to 5 read entries 0 to 3, and cases 0 and 6 both read
            // entry 4, so it needs at least five entries.
            effects = Common.Singleton<GameData>.Instance._ldb.getWeaponLearnEffect(data.selfInfo.job);

            spLine.SetSortOrder(mainPanel.sortingOrder + 5);
            spCircle.SetSortOrder(mainPanel.sortingOrder + 5);
            // Set before any animation starts; each branch below clears it in its last callback.
            isPlayAnim = true;

            // 播成功版Spine
            successSp.gameObject.SetActive(true);
            // lab draws just above the success effect, at order +1 and depth +2.
            lab.GetComponent<UIPanel>().sortingOrder = successSp.GetSortingOrder()+1;
            lab.GetComponent<UIPanel>().depth = successSp.GetSortingOrder()+2;
            // lv - 1 is the entry of the level just reached; for example, lv 14 shows entry 13.
            lab.Find("lab").GetComponent<UILabel>().text = configInfo.lsWeapinLearnConfig[lv - 1].des;
            // lab follows bone wz_z, and the 0.01 scale offsets successSp's 100 times scale.
            lab.SetParent(successSp.getBone("wz_z").transform);
            lab.transform.localPosition = UnityEngine.Vector3.zero;
            lab.transform.localScale = UnityEngine.Vector3.one * 0.01f;
            lab.gameObject.SetActive(true);
            // Close stays disabled while the success effect plays and is re-enabled in its
            // callback.
            btn_Close.GetComponent<UnityEngine.BoxCollider>().enabled = false;
            successSp.play(new SPINE_PLUGIN_ANIM_INFO
            {
                loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                callback = (string n) =>
                {
                    successSp.gameObject.SetActive(false);
                    btn_Close.GetComponent<UnityEngine.BoxCollider>().enabled = true;

                    //大阶升级完成，播大阶图片
                    if (lightNum == 0 || lightNum == 6)
                    {
                        if (bigLevel > 0)
                        {
                            string str_anim = "w" + (byte)Common.Singleton<GameData>.Instance._roleInfo.job + "_" + bigLevel;
                            spLevel.gameObject.SetActive(true);
                            spLevel.play(new SPINE_PLUGIN_ANIM_INFO
                            {
                                loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                                callback = (string sl) =>
                                {
                                },
                                anim_set = new string[] { str_anim },
                            });
                        }
                    }
                },
                anim_set = new string[] {"anim_1"}
            });

            // 播点亮能
            switch (lightNum)
            {
                case 1:
                    {
                        spCircle.transform.parent = levels[lightNum-1];
                        spCircle.transform.localPosition = UnityEngine.Vector3.zero;
                        spCircle.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                        spCircle.transform.localScale = UnityEngine.Vector3.one * 100;
                        spCircle.gameObject.SetActive(true);
                        spCircle.play(new SPINE_PLUGIN_ANIM_INFO
                        {
                            loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                            callback = (string name) =>
                            {
                                // The callback receives the finished animation's name; the slot
                                // sprite and isPlayAnim change only when anim_2 ends.
                                if (name == "anim_2")
                                {
                                    levels[lightNum - 1].GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                                    isPlayAnim = false;
                                }
                            },
                            anim_set = new string[] { "anim_2" }
                        });
                        break;
                    }
                case 2:
                    {
                        // The line hangs under the sibling named "line" plus the entry's level. It
                        // is offset along x by pos and stretched along x by scale, with y and z at
                        // 100 like the other Spine objects.
                        spLine.transform.parent = levels[lightNum-1].parent.Find("line"+effects[0].level);
                        spLine.transform.localPosition = new UnityEngine.Vector3((float)effects[0].pos, 0, 0);
                        spLine.transform.localRotation = UnityEngine.Quaternion.Euler(0,0,0);
                        spLine.transform.localScale = new UnityEngine.Vector3((float)effects[0].scale, 100, 100);
                        spLine.gameObject.SetActive(true);
                        spLine.play(new SPINE_PLUGIN_ANIM_INFO
                        {
                            loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                            callback = (string name) =>
                            {
                                // The ring starts only after the line's anim_1 finishes, so the
                                // two effects run one after the other.
                                if (name == "anim_1")
                                {
                                    spCircle.transform.parent = levels[lightNum-1];
                                    spCircle.transform.localPosition = UnityEngine.Vector3.zero;
                                    spCircle.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                                    spCircle.transform.localScale = UnityEngine.Vector3.one * 100;
                                    spCircle.gameObject.SetActive(true);
                                    spCircle.play(new SPINE_PLUGIN_ANIM_INFO
                                    {
                                        loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                                        callback = (string _name) =>
                                        {
                                            if (_name == "anim_2")
                                            {
                                                // lightNum is read when the callback fires, not when
                                                // it was scheduled; studyClick's isPlayAnim check
                                                // stops new requests from being sent before then.
                                                levels[lightNum-1].GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                                                isPlayAnim = false;
                                            }
                                        },
                                        anim_set = new string[] { "anim_2" }
                                    });
                                }
                            },
                            anim_set = new string[] { "anim_1" }
                        });
                        break;
                    }
                case 3:
                    {
                        spLine.transform.parent = levels[lightNum-1].parent.Find("line"+effects[1].level);
                        spLine.transform.localPosition = new UnityEngine.Vector3((float)effects[1].pos, 0, 0);
                        spLine.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                        spLine.transform.localScale = new UnityEngine.Vector3((float)effects[1].scale, 100, 100);
                        spLine.gameObject.SetActive(true);
                        spLine.play(new SPINE_PLUGIN_ANIM_INFO
                        {
                            loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                            callback = (string name) =>
                            {
                                if (name == "anim_1")
                                {
                                    spCircle.transform.parent = levels[lightNum-1];
                                    spCircle.transform.localPosition = UnityEngine.Vector3.zero;
                                    spCircle.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                                    spCircle.transform.localScale = UnityEngine.Vector3.one * 100;
                                    spCircle.gameObject.SetActive(true);
                                    spCircle.play(new SPINE_PLUGIN_ANIM_INFO
                                    {
                                        loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                                        callback = (string _name) =>
                                        {
                                            if (_name == "anim_2")
                                            {
                                                levels[lightNum-1].GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                                                isPlayAnim = false;
                                            }
                                        },
                                        anim_set = new string[] { "anim_2" }
                                    });
                                }
                            },
                            anim_set = new string[] { "anim_1" }
                        });
                        break;
                    }
                case 4:
                    {
                        spLine.transform.parent = levels[lightNum-1].parent.Find("line"+effects[2].level);
                        spLine.transform.localPosition = new UnityEngine.Vector3((float)effects[2].pos, 0, 0);
                        spLine.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                        spLine.transform.localScale = new UnityEngine.Vector3((float)effects[2].scale, 100, 100);
                        spLine.gameObject.SetActive(true);
                        spLine.play(new SPINE_PLUGIN_ANIM_INFO
                        {
                            loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                            callback = (string name) =>
                            {
                                if (name == "anim_1")
                                {
                                    spCircle.transform.parent = levels[lightNum-1];
                                    spCircle.transform.localPosition = UnityEngine.Vector3.zero;
                                    spCircle.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                                    spCircle.transform.localScale = UnityEngine.Vector3.one * 100;
                                    spCircle.gameObject.SetActive(true);
                                    spCircle.play(new SPINE_PLUGIN_ANIM_INFO
                                    {
                                        loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                                        callback = (string _name) =>
                                        {
                                            if (_name == "anim_2")
                                            {
                                                levels[lightNum-1].GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                                                isPlayAnim = false;
                                            }
                                        },
                                        anim_set = new string[] { "anim_2" }
                                    });
                                }
                            },
                            anim_set = new string[] { "anim_1" }
                        });
                        break;
                    }
                case 5:
                    {
                        spLine.transform.parent = levels[lightNum - 1].parent.Find("line" + effects[3].level);
                        spLine.transform.localPosition = new UnityEngine.Vector3((float)effects[3].pos, 0, 0);
                        spLine.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                        spLine.transform.localScale = new UnityEngine.Vector3((float)effects[3].scale, 100, 100);
                        spLine.gameObject.SetActive(true);
                        spLine.play(new SPINE_PLUGIN_ANIM_INFO
                        {
                            loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                            callback = (string name) =>
                            {
                                if (name == "anim_1")
                                {
                                    // The ring plays on levels[5], but the sprite lit when it ends
                                    // is levels[4].
                                    spCircle.transform.parent = levels[lightNum];       // 5是倒数第二级，播下一级上的特效，挂到Idx为5的level上。
                                    spCircle.transform.localPosition = UnityEngine.Vector3.zero;
                                    spCircle.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                                    spCircle.transform.localScale = UnityEngine.Vector3.one * 100;
                                    spCircle.gameObject.SetActive(true);
                                    spCircle.play(new SPINE_PLUGIN_ANIM_INFO
                                    {
                                        loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                                        callback = (string _name) =>
                                        {
                                            if (_name == "anim_2")
                                            {
                                                levels[lightNum - 1].GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                                                isPlayAnim = false;
                                            }
                                        },
                                        anim_set = new string[] { "anim_2" }
                                    });
                                }
                            },
                            anim_set = new string[] { "anim_1" }
                        });
                        break;
                    }
                case 0:
                    {
                        // All slots share the ctPanel parent, so levels[0].parent finds the same
                        // line nodes as the other cases.
                        spLine.transform.parent = levels[lightNum].parent.Find("line" + effects[4].level);
                        spLine.transform.localPosition = new UnityEngine.Vector3((float)effects[4].pos, 0, 0);
                        spLine.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                        spLine.transform.localScale = new UnityEngine.Vector3((float)effects[4].scale, 100, 100);
                        spLine.gameObject.SetActive(true);
                        spLine.play(new SPINE_PLUGIN_ANIM_INFO
                        {
                            loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                            callback = (string name) =>
                            {
                                if (name == "anim_1")
                                {
                                    spCircle.transform.parent = levels[lightNum];
                                    spCircle.transform.localPosition = UnityEngine.Vector3.zero;
                                    spCircle.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                                    spCircle.transform.localScale = UnityEngine.Vector3.one * 100;
                                    spCircle.gameObject.SetActive(true);
                                    spCircle.play(new SPINE_PLUGIN_ANIM_INFO
                                    {
                                        loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                                        callback = (string _name) =>
                                        {
                                            if (_name == "anim_2")
                                            {
                                                // Only isPlayAnim is cleared here; slot 0 stays
                                                // unlit as the first slot of the new stage.
                                                isPlayAnim = false;
                                            }
                                        },
                                        anim_set = new string[] { "anim_2" }
                                    });
                                }
                            },
                            anim_set = new string[] { "anim_1" }
                        });
                        break;
                    }
                case 6:
                    {
                        // lightNum 6 occurs only at lv 30: the last slot levels[5] is lit, and no
                        // ring follows it.
                        spLine.transform.parent = levels[lightNum-1].parent.Find("line"+effects[4].level);
                        spLine.transform.localPosition = new UnityEngine.Vector3((float)effects[4].pos, 0, 0);
                        spLine.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                        spLine.transform.localScale = new UnityEngine.Vector3((float)effects[4].scale, 100, 100);
                        spLine.gameObject.SetActive(true);
                        spLine.play(new SPINE_PLUGIN_ANIM_INFO
                        {
                            loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                            callback = (string name) =>
                            {
                                if (name == "anim_1")
                                {
                                    spCircle.transform.parent = levels[lightNum-1];
                                    spCircle.transform.localPosition = UnityEngine.Vector3.zero;
                                    spCircle.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                                    spCircle.transform.localScale = UnityEngine.Vector3.one * 100;
                                    spCircle.gameObject.SetActive(true);
                                    spCircle.play(new SPINE_PLUGIN_ANIM_INFO
                                    {
                                        loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE,
                                        callback = (string _name) =>
                                        {
                                            if (_name == "anim_2")
                                            {
                                                levels[lightNum-1].GetComponent<UISprite>().spriteName = "wxxl_11_yjs";
                                                isPlayAnim = false;
                                            }
                                        },
                                        anim_set = new string[] { "anim_2" }
                                    });
                                }
                            },
                            anim_set = new string[] { "anim_1" }
                        });
                        break;
                    }
                default:
                    break;
            }

            // Runs right after the effects start, not after they finish, so the ring moves to the
            // next slot at once.
            if (lightNum < 6)
            {
                // 光圈
                canCircle.SetSortOrder(mainPanel.sortingOrder+5);
                canCircle.transform.parent = levels[lightNum];
                canCircle.transform.localPosition = new UnityEngine.Vector3(-3.6f, 2.5f, 0);
                canCircle.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                canCircle.transform.localScale = UnityEngine.Vector3.one * 100;
                canCircle.gameObject.SetActive(true);
                canCircle.play(new SPINE_PLUGIN_ANIM_INFO
                {
                    loop = SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                    anim_set = new string[] { "anim_3" }
                });
                // 如果此次修炼之后进入新的一阶，则，点亮的那一级就是该阶的第一级
                if(isPreBigLvUp)
                {
                    // All six slots are reset to the unlit sprite synchronously, before any
                    // lighting callback can relight one.
                    for (int i = 0; i < levels.Length; i++)
                    {
                        levels[i].GetComponent<UISprite>().spriteName = "wxxl_12_wjs";
                    }
                }
            }
            else
            {
                // At the top level the looping ring is stopped and hidden.
                canCircle.stop();
                canCircle.gameObject.SetActive(false);
            }
        }
    }

    // 关闭时取消服务器返回监听
    public override void onHide()
    {
        // Pairs with the Register in onShow. The job views are hidden, so the next initData shows
        // only the one it activates.
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_practice, cbPractice);
        weaponJJ.gameObject.SetActive(false);
        weaponFY.gameObject.SetActive(false);
        weaponSR.gameObject.SetActive(false);
        weaponYH.gameObject.SetActive(false);
        lightCircle.gameObject.SetActive(false);
    }

    // 打开页面注册收到的服务器返回值监听
    public override void onShow()
    {
        // cbPractice is registered only while the panel is shown.
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_practice, cbPractice);
    }

    /// <summary>
    /// flag is true on press and false on release. The type id comes from the name of the icon
    /// texture loaded by levelClick, so a press before the icon loads, or a non-numeric name,
    /// throws.
    /// </summary>
    void itemInfOnPress(UnityEngine.GameObject go, bool flag)
    {
        ushort typeid = ushort.Parse(go.GetComponent<UITexture>().mainTexture.name);
        if (flag)
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (_baseUi ui) =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct args = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                args.typeId = typeid;
                ui.initData(args);
                UnityEngine.Vector3 localPos = go.transform.position;
                // The popup is placed 0.5 world units above the icon once uiMgr has created it.
                ui.transform.position = new UnityEngine.Vector3(localPos.x, localPos.y + 0.5f, localPos.z);
            });
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }
    }
}
