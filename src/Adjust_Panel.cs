/*
 * Lets the player spend free attribute points on six stats, charging stone items per point,
 * previewing the derived stats live and sending the final increments on confirm. Awake loads the
 * art asynchronously, wires the buttons and hides the panel, so Init must run before any click to
 * copy the role's stats into the working copy RoleInfo and fill each row. Plus and minus clicks go
 * through Count to SetCount, which checks the stone cost with _count, edits RoleInfo, rebuilds
 * derived attributes with getTwoAttr and pushes them to PlayerInfo_Panel. ConfirmOnClick compares
 * RoleInfo with the live role info and sends only the differences.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using dataDefine;
using structDefine;
using Common;

public class Adjust_Panel : MonoBehaviour 
{
    /// <summary>
    /// Role info panel passed to Init; its dr.roleInfo is the live data that every edit is measured
    /// against.
    /// </summary>
    private UI_RoleInfo_Panel urp;
    /// <summary>
    /// Working copy edited by the plus and minus buttons; the live role info is not changed until
    /// the server request is sent.
    /// </summary>
    private getRoleInfo RoleInfo;
    /// <summary>
    /// Holds one row per stat, in the order vit, mag, str, agi, feat, lucky, matching the param
    /// list in Init and the cases 1 to 6 in SetCount.
    /// </summary>
    private Transform content;

	private void Awake ()
	{
        content = transform.Find("Content");
        //背景
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/roleInfo/js_jdd", null,
            delegate (Texture t, object go)
            {
                transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
            });

        //两个个物品
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null,
            delegate (Texture t, object go)
            {
                // The loop counter i is 1-based so it can serve both as the row tag passed to
                // Count and as the suffix of the row's item icon path; row i sits at child i-1.
                for (int i = 1; i <= content.childCount; i++ )
                {
                    content.GetChild(i-1).Find("Item/Fram").GetComponent<UITexture>().mainTexture = t;
                    // The row's Item transform is passed as the state object so the callback
                    // writes to the right row, since the callback runs after the loop has moved
                    // on.
                    Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/1107" + i,
                        content.GetChild(i-1).Find("Item"),
                        delegate (Texture t2, object go2)
                        {
                            Transform parent = (Transform)go2;
                            parent.GetComponent<UITexture>().mainTexture = t2;
                        });
                    //加减触发事件
                    UIEventListener.Get(content.GetChild(i-1).Find("Btn_Plus")).SetHande(Count, i);
                    UIEventListener.Get(content.GetChild(i-1).Find("Btn_Min")).SetHande(Count, i);
                    if (i == 1)
                    {
                        BtnGuideRegisterMgr.Instance.Register(content.GetChild(i - 1).Find("Btn_Plus").gameObject, "10113,2");
                    }
                }
                              
            });

        //加按钮与确定按钮
        Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null,
            delegate (UIAtlas a, object go)
            {
                    for (int k = 0; k < content.childCount; k ++ )
                    {
                        UISprite sprite = content.GetChild(k).Find("Btn_Plus").GetComponent<UISprite>();
                        sprite.atlas = a;
                        sprite.spriteName = "pmh_24_+";

                        UISprite sprite2 = content.GetChild(k).Find("Btn_Min").GetComponent<UISprite>();
                        sprite2.atlas = a;
                        sprite2.spriteName = "pmh_-";
                    }

                    UISprite sprite3 = transform.Find("ConfirmBtn").GetComponent<UISprite>();
                    sprite3.atlas = a;
                    sprite3.spriteName = "button1";
            });

        UIEventListener.Get(transform.Find("ConfirmBtn")).SetHande(ConfirmOnClick);

        BtnGuideRegisterMgr.Instance.Register(transform.Find("ConfirmBtn").gameObject, "10113,3");

        // The panel starts hidden; Awake's asynchronous loads can still finish while it is
        // inactive.
        transform.gameObject.SetActive(false);
	}

    //初始化
    public void Init(UI_RoleInfo_Panel _urp)
    {
        // The panel must be kept for later calls because Count, SetCount and ConfirmOnClick all
        // read urp.dr.roleInfo.
        urp = _urp;

        //要显示的属性点数字
        List<int> param = new List<int>();
        param.Add((int)(_urp.dr.roleInfo.vit));
        param.Add((int)(_urp.dr.roleInfo.mag));
        param.Add((int)(_urp.dr.roleInfo.str));
        param.Add((int)(_urp.dr.roleInfo.agi));
        param.Add((int)(_urp.dr.roleInfo.feat));
        param.Add((int)(_urp.dr.roleInfo.lucky));

        // RoleInfo has to be refreshed on every Init so that edits left over from a cancelled
        // session are dropped.
        CopyRoleInfo();

        for (ushort item = 0; item < content.childCount; item++)
        {
            //该Item品质拥有个数
            content.GetChild(item).Find("HaveNum").GetComponent<UILabel>().text = _urp.dr.roleInfo.getItemByTypeId((ushort)(Singleton<GameData>.Instance._ldb.getConfigInfo().AttrStoneBegin + item)).itemCount.count.ToString();
            //该属性点数
            content.GetChild(item).Find("Value").GetComponent<UILabel>().text = param[item].ToString();
            //将要消耗Item按钮个数默认为0
            content.GetChild(item).Find("NeedNum").GetComponent<UILabel>().text = "0";
            //减少后面灰色按钮

            content.GetChild(item).Find("Btn_Min").GetComponent<UISprite>().spriteName = "pmh_-";
            // Minus starts disabled because every value begins at the role's current stat and
            // cannot go below it.
            content.GetChild(item).Find("Btn_Min").GetComponent<BoxCollider>().enabled = false;
        }

        SetPlusButton();
    }

    private void CopyRoleInfo()
    {
        // Builds a fresh object so edits to the working copy do not touch the live role info;
        // attrPoint is copied too, since the plus button spends from it.
        RoleInfo = new getRoleInfo();
        RoleInfo.agi = urp.dr.roleInfo.agi;
        RoleInfo.attrPoint = urp.dr.roleInfo.attrPoint;
        RoleInfo.guildName = urp.dr.roleInfo.guildName;
        RoleInfo.vit = urp.dr.roleInfo.vit;
        RoleInfo.str = urp.dr.roleInfo.str;
        RoleInfo.agi = urp.dr.roleInfo.agi;
        RoleInfo.mag = urp.dr.roleInfo.mag;
        RoleInfo.lucky = urp.dr.roleInfo.lucky;
        RoleInfo.feat = urp.dr.roleInfo.feat;
        // The attribute dictionary is copied entry by entry into a new dictionary instead of
        // sharing the live one.
        RoleInfo.pAttr.dAttr = new Dictionary<ATTR_TYPE, int>();
        foreach (ATTR_TYPE type in urp.dr.roleInfo.pAttr.dAttr.Keys)
        {
            RoleInfo.pAttr.dAttr.Add(type, urp.dr.roleInfo.pAttr.dAttr[type]);
        }
        
    }
    //减加
    private void Count(GameObject go, params object[] _param)
    {
        // Row number set by SetHande in Awake, from 1 to 6; the current value is read back from
        // the row's Value label rather than from RoleInfo.
        int param = (int)_param[0];
        UILabel vl = content.GetChild(param - 1).Find("Value").GetComponent<UILabel>();
        int value = Convert.ToInt32(vl.text);

        if (go.name == "Btn_Plus")
        {
            // Plus is refused while the working copy has no free points left, even though the plus
            // button stays clickable with its other sprite.
            if (RoleInfo.attrPoint <= 0)
            {
                DDOLSingleton<UI_MsgBox>.Instance.NewBox("您已经没有属性点可以加了");
                return;
            }
            value++;
            SetCount(value, vl, param, true);
        }
        else if (go.name == "Btn_Min")
        {
            // Minus stops at zero here; the tighter floor at the role's own stat comes from
            // SetMinButton disabling the button's collider.
            if (value <= 0)
            {
                return;
            }
            value--;
            SetCount(value, vl, param, false);
            
        }
    }
    //设置加减后的属性点
    private void SetCount(int value, UILabel vl, int i, bool flag)
    {
        // intrinsic is the stat the role already has; valueCount becomes the stone cost of going
        // from intrinsic up to value.
        int intrinsic = 0;
        int valueCount = 0;

        switch (i)
        {
            case 1:
                intrinsic = (int)(Singleton<GameData>.Instance._roleInfo.vit);//角色自有属性

                // On too few stones _count shows a message and the method returns before
                // attrPoint, the label or the preview change, so a refused click leaves no trace.
                if (_count(value, intrinsic, i, ref valueCount))
                {
                    RoleInfo.vit = (ushort)value;
                }
                else
                {
                    return;
                }
                
                break;
            case 2:
                intrinsic = (int)(Singleton<GameData>.Instance._roleInfo.mag);//角色自有属性

                if (_count(value, intrinsic, i, ref valueCount))
                {
                    RoleInfo.mag = (ushort)value;
                }
                else
                {
                    return;
                }

                break;
            case 3:
                intrinsic = (int)(Singleton<GameData>.Instance._roleInfo.str);//角色自有属性

                if (_count(value, intrinsic, i, ref valueCount))
                {
                    RoleInfo.str = (ushort)value;
                }
                else
                {
                    return;
                }

                break;
            case 4:
                intrinsic = (int)(Singleton<GameData>.Instance._roleInfo.agi);//角色自有属性

                if (_count(value, intrinsic, i, ref valueCount))
                {
                    RoleInfo.agi = (ushort)value;
                }
                else
                {
                    return;
                }

                break;
            case 5:
                intrinsic = (int)(Singleton<GameData>.Instance._roleInfo.feat);//角色自有属性

                if (_count(value, intrinsic, i, ref valueCount))
                {
                    RoleInfo.feat = (ushort)value;
                }
                else
                {
                    return;
                }

                break;
            case 6:
                intrinsic = (int)(Singleton<GameData>.Instance._roleInfo.lucky);//角色自有属性

                if (_count(value, intrinsic, i, ref valueCount))
                {
                    RoleInfo.lucky = (ushort)value;
                }
                else
                {
                    return;
                }

                break;
        }

        // flag is true for plus, so a point is taken from or given back to the working copy's free
        // pool.
        if (flag)
        {
            RoleInfo.attrPoint--;
        }
        else
        {
            RoleInfo.attrPoint++;
        }

        vl.text = value.ToString();
        // Derived attributes are rebuilt from the new primary stats and shown through
        // PlayerInfo_Panel as a preview only.
        RoleInfo.pAttr.dAttr = getTwoAttr();
        urp.PlayerInfo.GetComponent<PlayerInfo_Panel>().getRoleBaseInfo(RoleInfo);
        // NeedNum shows the total stone cost from intrinsic to the new value, not the cost of this
        // single step.
        content.GetChild(i - 1).Find("NeedNum").GetComponent<UILabel>().text = valueCount.ToString();

        //按钮设置
        SetPlusButton();
        // Minus is usable only while the value is above the role's own stat, so points already
        // spent before this session cannot be removed here.
        if (intrinsic >= value)
        {
            SetMinButton(false, i);
        }
        else
        {
            SetMinButton(true, i);
        }
    }
    //判断材料是否足够
    private bool _count(int value, int intrinsic, int i, ref int valueCount)
    {
        // Cost is the difference of two cumulative totals; with intrinsic 10 and value 12,
        // _count(12) = 14 and _count(10) = 10, so 4 stones are needed.
        valueCount = _count(value) - _count(intrinsic);

        bool ret = false;
        // Compares the cost with the owned count from the HaveNum label that Init filled; the
        // check fails only when cost exceeds the owned count.
        if (valueCount - Convert.ToInt32(content.GetChild(i-1).Find("HaveNum").GetComponent<UILabel>().text) > 0)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("材料不足");
        }
        else
        {
	        ret = true;
        }

        return ret;
    }
    //算出属性点所需材料数
    private int _count(int value)
    {
        // Sums a per-level price over levels 1 to value: levels 1-10 cost 1, 11-20 cost 2, 21-30
        // cost 3, 31-40 cost 4, 41-50 cost 5, above 50 cost 6. For example _count(12) = 10*1 + 2*2
        // = 14, and a value of 0 or less costs 0.
        int Count = 0;

        for (int i = value; i > 0; i--)
        {
            if (i > 50)
            {
                Count += 6;
            }
            else if (i > 40)
            {
                Count += 5;
            }
            else if (i > 30)
            {
                Count += 4;
            }
            else if (i > 20)
            {
                Count += 3;
            }
            else if (i > 10)
            {
                Count += 2;
            }
            else if (i >= 0)
            {
                Count += 1;
            }
        }

        return Count;
    }

    /// <summary>
    /// Builds the derived attributes from the working copy in four layers: primary stats with
    /// equipment bonuses, fixed coefficients, equipment derived bonuses plus level growth and base
    /// values, then weapon practice bonuses. fGrow scales only the coefficient layer; callers here
    /// use the default 1.
    /// </summary>
    private Dictionary<ATTR_TYPE, int> getTwoAttr(float fGrow = 1f)
    {
        tagOneAttr tempData;
        tempData = new tagOneAttr();
        tempData.agi = (ushort)RoleInfo.agi;
        tempData.feat = (ushort)RoleInfo.feat;
        tempData.lucky = (ushort)RoleInfo.lucky;
        tempData.mag = (ushort)RoleInfo.mag;
        tempData.str = (ushort)RoleInfo.str;
        tempData.vit = (ushort)RoleInfo.vit;
        // Adds equipment primary-stat bonuses into tempData through ref before the formulas below
        // use it.
        urp.dr.roleInfo.pAttr.getEquipOneAttr(ref tempData);
        // Every key used below is seeded with 0 so the += lines and the weapon practice loop can
        // add without checking for missing keys.
        Dictionary<ATTR_TYPE, int> dAttr = new Dictionary<ATTR_TYPE, int>()
        {
            {ATTR_TYPE.ATTR_HP_MAX, 0},
            {ATTR_TYPE.ATTR_PHY_ATTACK, 0},
            {ATTR_TYPE.ATTR_PHY_DEFENCE, 0},
            {ATTR_TYPE.ATTR_MAG_ATTACK, 0},
            {ATTR_TYPE.ATTR_MAG_DEFENCE, 0},
			{ATTR_TYPE.ATTR_DODGE, 0},
            {ATTR_TYPE.ATTR_EXACT, 0},
			{ATTR_TYPE.ATTR_SPEED, 0},
			{ATTR_TYPE.ATTR_CRIT_HARM, 0},
			{ATTR_TYPE.ATTR_CRIT, 0},
			{ATTR_TYPE.ATTR_DEMO_ATTACK, 0},
        };

        // With str 10 and agi 4 and fGrow 1, physical attack starts at 10*5.5 + 4*2 = 63 before
        // the other layers are added.
        dAttr[ATTR_TYPE.ATTR_PHY_ATTACK] += (int)((tempData.str * 5.5 + tempData.agi * 2) * fGrow);//力量*5.5+敏捷*2
        dAttr[ATTR_TYPE.ATTR_PHY_DEFENCE] += (int)((tempData.vit * 2.8 + tempData.agi * 1.85 + tempData.str * 0.5) * fGrow);//体质*2.8+敏捷*1.85+力量*0.5
        dAttr[ATTR_TYPE.ATTR_MAG_ATTACK] += (int)(tempData.mag * 5.5 * fGrow);//魔力*5.5
        dAttr[ATTR_TYPE.ATTR_MAG_DEFENCE] += (int)((tempData.mag * 0.5 + tempData.feat * 0.6 + tempData.lucky * 0.85) * fGrow);//魔力*0.5+灵力*0.6+幸运*0.85
        dAttr[ATTR_TYPE.ATTR_SPEED] += (int)(tempData.agi * 0.25 * fGrow);//敏捷*0.25
        dAttr[ATTR_TYPE.ATTR_CRIT_HARM] += (int)((tempData.feat * 17 + tempData.lucky * 15) * fGrow);//灵力*17+幸运*15
        dAttr[ATTR_TYPE.ATTR_CRIT] += (int)((tempData.feat * 0.3 + tempData.lucky * 0.6) * fGrow);//灵力*0.3+幸运*0.6

        urp.dr.roleInfo.pAttr.getEquipTwoAttr(ref dAttr);

        // Level and job come from GameData's role info, not from urp; the job name selects that
        // job's growth row.
        int lv = Singleton<GameData>.Instance._roleInfo.lv;
        string job = Singleton<GameData>.Instance._roleInfo.job.ToString();
        role2AttrBaseValue roleBase = Singleton<GameData>.Instance._ldb.getRole2BaseValue;
        role2AttrGrow grow = Singleton<GameData>.Instance._ldb.getRole2AttrGrow[job];
        dAttr[ATTR_TYPE.ATTR_PHY_ATTACK] += (int)(lv * grow.phy + roleBase.phy);
        dAttr[ATTR_TYPE.ATTR_PHY_DEFENCE] += (int)(lv * grow.phydefence + roleBase.phydefence);
        dAttr[ATTR_TYPE.ATTR_MAG_ATTACK] += (int)(lv * grow.magic + roleBase.magic);
        dAttr[ATTR_TYPE.ATTR_MAG_DEFENCE] += (int)(lv * grow.magicDefence + roleBase.magicDefence);
        dAttr[ATTR_TYPE.ATTR_SPEED] += (int)(lv * grow.speed + roleBase.speed);
        dAttr[ATTR_TYPE.ATTR_CRIT_HARM] += (int)(lv * grow.critHarm + roleBase.critHarm);
        dAttr[ATTR_TYPE.ATTR_CRIT] += (int)(lv * grow.crit + roleBase.crit);
        dAttr[ATTR_TYPE.ATTR_EXACT] += (int)(lv * grow.exact + roleBase.exact);
        dAttr[ATTR_TYPE.ATTR_DODGE] += (int)(lv * grow.dodge + roleBase.dodge);
        dAttr[ATTR_TYPE.ATTR_HP_MAX] += (int)(lv * grow.hpMax + roleBase.hpMax);

        short practiceCount = Singleton<GameData>.Instance._roleInfo.practiceCount;
        short iLearLv = Singleton<GameData>.Instance.getWeaponLearnLv(practiceCount);
        List<ldbDefine.weaponLearnConfig.weaponLearn> lsLearnAttr = Singleton<GameData>.Instance._ldb.getWeaponLearnConfig().lsWeapinLearnConfig;
        // Only the first iLearLv practice entries apply; a demo attack entry adds its value to
        // both physical and magical attack instead of to its own key.
        for (int i = 0; i < iLearLv; i++)
        {
            if (lsLearnAttr[i].attrType == ATTR_TYPE.ATTR_DEMO_ATTACK)
            {
                dAttr[ATTR_TYPE.ATTR_PHY_ATTACK] += lsLearnAttr[i].val;
                dAttr[ATTR_TYPE.ATTR_MAG_ATTACK] += lsLearnAttr[i].val;
            }
            else
            {
                dAttr[lsLearnAttr[i].attrType] += lsLearnAttr[i].val;
            }
        }

        return dAttr;
    }
    //属性点按紐加时的图片
    private void SetPlusButton()
    {
        // Both branches change only sprite names, not colliders; the pmh_24_ sprite is the one
        // paired with the active state, as in SetMinButton.
        if (RoleInfo.attrPoint <= 0)
        {
            for (int i = 0; i < content.childCount; i++)
            {
                content.GetChild(i).Find("Btn_Plus").GetComponent<UISprite>().spriteName = "pmh_+";
            }
        }
        else
        {
            for (int i = 0; i < content.childCount; i++)
            {
                content.GetChild(i).Find("Btn_Plus").GetComponent<UISprite>().spriteName = "pmh_24_+";
            }
        }
    }
    //设置属性点按钮减时的图片
    private void SetMinButton(bool flag, int i)
    {
        // i is the 1-based row number; the collider is switched along with the sprite so a
        // disabled minus button ignores clicks.
        Transform t = content.GetChild(i - 1).Find("Btn_Min");
        t.GetComponent<BoxCollider>().enabled = flag;
        if (flag)
        {
            t.GetComponent<UISprite>().spriteName = "pmh_24_-";
        }
        else
        {
            t.GetComponent<UISprite>().spriteName = "pmh_-";
        }
    }
    //確定
    private void ConfirmOnClick(GameObject go, params object[] _param)
    {
        // If no stat differs from the live role info there is nothing to send, so the preview
        // panel is closed without asking.
        if (this.RoleInfo.agi == urp.dr.roleInfo.agi && this.RoleInfo.feat == urp.dr.roleInfo.feat &&
            this.RoleInfo.lucky == urp.dr.roleInfo.lucky && this.RoleInfo.mag == urp.dr.roleInfo.mag &&
            this.RoleInfo.str == urp.dr.roleInfo.str && this.RoleInfo.vit == urp.dr.roleInfo.vit)
        {
            urp.PlayerInfo.GetComponent<PlayerInfo_Panel>().Close();
            return;
        }
        DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定如此分配吗？", 
                (UI_MsgBox ok)=>
                {
                    // Sends the gain per stat as working copy minus live value, in the order str,
                    // mag, vit, agi, feat, lucky, which differs from the row order.
                    sendPack.roleAttrPoints((ushort)(RoleInfo.str - urp.dr.roleInfo.str),
                                    (ushort)(RoleInfo.mag - urp.dr.roleInfo.mag),
                                    (ushort)(RoleInfo.vit - urp.dr.roleInfo.vit),
                                    (ushort)(RoleInfo.agi - urp.dr.roleInfo.agi),
                                    (ushort)(RoleInfo.feat - urp.dr.roleInfo.feat),
                                    (ushort)(RoleInfo.lucky - urp.dr.roleInfo.lucky), true);
                    urp.PlayerInfo.GetComponent<PlayerInfo_Panel>().Close();
                    ok.Close();
                }, 
                (UI_MsgBox cancel)=>
                {
                    urp.PlayerInfo.GetComponent<PlayerInfo_Panel>().Close();
                    cancel.Close();
                });
    }

}
