/*
 * Drives the tower screen. initData stores the opener's callbacks and calls cb_getTowerInfo, and
 * the command handlers registered in onShow then build the view. cb_TowerInfo picks setTower for a
 * configured floor or setWhenTop once the floor passes the config count, and cb_ResetTower clears
 * the view and rebuilds it. Spawned slots and Spine models go into three lists so that Clear can
 * destroy them on hide and on reset.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using structDefine;
using ldbDefine;

public class UI_MonsterTower_Panel : _baseUi
{
    public UITexture diUpPic;

    public UITexture diDownPic;

    public UITexture diTop;

    public UILabel topFloorLabel;

    public UILabel rFloorLabel;

    public GameObject targetItem;

    public UISprite expPic;

    public UILabel expLabel;

    public GameObject rewardItem;

    public UILabel fightCountLabel;

    public GameObject fightBtn;

    public GameObject resetBtn;

    public GameObject closeBtn;

    public GameObject spEffect;

    public SpinePlugin light1;

    public SpinePlugin light2;

    public SpinePlugin light3;

    public SpinePlugin light4;

    public SpinePlugin light5;

    public SpinePlugin light6;

    public SpinePlugin light7;

    /// <summary>
    /// This is the number of entries in the tower config, set in Awake. Floors above it count as
    /// topped out, and the last two floors get special layouts.
    /// </summary>
    private int towerMaxNum;
    /// <summary>
    /// These are the callbacks from initData. Their Action fields stay null until initData runs,
    /// which the click handlers check for.
    /// </summary>
    private MonsterTowerData data;
    /// <summary>
    /// These hold clones of the slot templates and the model roots spawned at runtime. Clear
    /// destroys every entry and then empties the list.
    /// </summary>
    private List<GameObject> tagertList = new List<GameObject>();
    private List<GameObject> rewardList = new List<GameObject>();
    private List<GameObject> objList = new List<GameObject>();

    private void Awake()
    {
        Singleton<resLoad>.Instance.loadResAsync("Share/Atlas/ui_shared", null, delegate (UIAtlas a, object p)
        {
            base.transform.Find("Bg/LeftTop").GetComponent<UISprite>().atlas = a;
            base.transform.Find("Bg/BackBtn").GetComponent<UISprite>().atlas = a;
        });
        Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/monsterTower/zyt_17_di", null, delegate (UnityEngine.Texture t, object p)
        {
            base.transform.Find("Right").GetComponent<UITexture>().mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/monsterTower/zyt_11_beij", null, delegate (UnityEngine.Texture t, object p)
        {
            this.diUpPic.mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/monsterTower/zyt_12_beij", null, delegate (UnityEngine.Texture t, object p)
        {
            this.diDownPic.mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("BigBg/ui/monsterTower/top", null, delegate (UnityEngine.Texture t, object p)
        {
            this.diTop.mainTexture = t;
        });
        setFont(base.transform);
        this.towerMaxNum = Singleton<GameData>.Instance._ldb.getMonsterTowerDic.dMonster.Count;
        UIEventListener.Get(base.transform.Find("Bg/BackBtn")).SetHande(CloseClick);
        UIEventListener.Get(this.resetBtn).SetHande(ResetClick);
        UIEventListener.Get(this.fightBtn).SetHande(FightClick);
    }

    private void FightClick(GameObject go, object[] _params)
    {
        if (this.data.cb_fight != null)
        {
            this.data.cb_fight();
        }
    }

    private void ResetClick(GameObject go, object[] _params)
    {
        // Resetting asks for confirmation first. cb_reset runs only on the confirm branch, and
        // both branches close the box.
        DDOLSingleton<UI_MsgBox>.Instance.NewBox("确定要重置吗?", delegate (UI_MsgBox x)
        {
            if (this.data.cb_reset != null)
            {
                this.data.cb_reset();
            }
            x.Close();
        }, delegate (UI_MsgBox x)
        {
            x.Close();
        });
    }


	private void CloseClick(GameObject go, object[] _params)
	{
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_MONSTERTOWER);
	}

	public override void initRes(Action<UnityEngine.Object> cb_finished)
	{
		// There is nothing to preload here, so the panel reports ready at once, and the textures
		// loaded in Awake arrive whenever they finish.
		cb_finished(this);
	}

	public override void onShow()
	{
		// These two handlers are the only path that builds the floor view. Tower info dispatched
		// while they are unregistered leaves the screen empty.
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.gd_towerInfo, cb_TowerInfo);
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_resetTower, cb_ResetTower);
	}

	public override void onHide()
	{
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.gd_towerInfo, cb_TowerInfo);
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_resetTower, cb_ResetTower);
		Clear();
	}

	private void cb_TowerInfo(object[] obj)
	{
		// obj[0] is the floor and obj[1] is the number of resets used. With 30 config entries,
		// floor 31 goes to setWhenTop and floor 30 goes to setTower.
		byte b = (byte)obj[0];
		byte hasResetTime = (byte)obj[1];
		if (b > towerMaxNum)
		{
			setWhenTop(hasResetTime);
		}
		else
		{
			setTower(b, hasResetTime);
		}
	}

	private void cb_ResetTower(object[] cmd)
	{
		// The reset payload is ordered the other way round: index 0 holds the resets used and
		// index 1 the floor. isReset re-shows the nodes that setWhenTop hid.
		byte floor = (byte)cmd[1];
		byte hasResetTime = (byte)cmd[0];
		Clear();
		setTower(floor, hasResetTime, true);
	}

	private void itemInfOnPress(GameObject go, bool flag)
	{
		// The pressed slot's icon texture name is parsed as the item type id, since RewardItem
		// loads it from a path ending in the numeric id. ushort.Parse throws if the name is not
		// numeric.
		ushort typeid = ushort.Parse(go.transform.Find("Icon").GetComponent<UITexture>().mainTexture.name);
		// NGUI passes true on press and false on release, so the popup lasts only while the slot
		// is held. It is offset 0.5 left and 0.27 up from the slot.
		if (flag)
		{
			Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, delegate (_baseUi ui)
			{
				UI_SmallPopInfo_Panel.SmallPopInfoStruct _data = default(UI_SmallPopInfo_Panel.SmallPopInfoStruct);
				_data.typeId = typeid;
				ui.initData(_data);
				Vector3 position = go.transform.position;
				ui.transform.position = new Vector3(position.x - 0.5f, position.y + 0.27f, position.z);
			});
		}
		else
		{
			Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
		}
	}

	private void Clear()
	{
		// Destroying and then emptying the lists means a rebuild starts from nothing. The hidden
		// templates are never in these lists.
		for (int i = 0; i < tagertList.Count; i++)
		{
			UnityEngine.Object.Destroy(tagertList[i]);
		}
		for (int j = 0; j < rewardList.Count; j++)
		{
			UnityEngine.Object.Destroy(rewardList[j]);
		}
		for (int k = 0; k < objList.Count; k++)
		{
			UnityEngine.Object.Destroy(objList[k]);
		}
		tagertList.Clear();
		rewardList.Clear();
		objList.Clear();
	}

	public override void setSortOrder(int sortOrder)
	{
		// The seven lights draw one above the panel. Spawned models read depth + 1 when their
		// callback runs, so they match the lights.
		transform.GetComponent<UIPanel>().depth = sortOrder;
		transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
		light1.SetSortOrder(sortOrder + 1);
		light2.SetSortOrder(sortOrder + 1);
		light3.SetSortOrder(sortOrder + 1);
		light4.SetSortOrder(sortOrder + 1);
		light5.SetSortOrder(sortOrder + 1);
		light6.SetSortOrder(sortOrder + 1);
		light7.SetSortOrder(sortOrder + 1);
	}

	public override void initData(object _data)
	{
		data = (MonsterTowerData)_data;
		// cb_getTowerInfo is required, because unlike cb_fight and cb_reset it is invoked without
		// a null check.
		data.cb_getTowerInfo();
	}

    private void setTower(byte floor, byte hasResetTime, bool isReset = false)
    {
        // Config is keyed by the floor's decimal string, so floor 7 uses key "7". A missing key
        // throws KeyNotFoundException.
        monsterTowerConfig.monsterConfig monsterConfig = Singleton<GameData>.Instance._ldb.getMonsterTowerDic.dMonster[floor.ToString()];
        topFloorLabel.text = floor.ToString();
        rFloorLabel.text = floor.ToString();
        expLabel.text = monsterConfig.exp.ToString();
        // Shows remaining and total resets. With a total of 3 and 1 used, this gives "2/3" and the
        // collider stays on. With 3 used, it gives "0/3", the other sprite and the collider off,
        // so the button cannot be clicked.
        fightCountLabel.text = ((Singleton<GameData>.Instance.getTowerResetCount() - hasResetTime) + "/" + (Singleton<GameData>.Instance.getTowerResetCount()));
        resetBtn.GetComponent<UISprite>().spriteName = hasResetTime >= Singleton<GameData>.Instance.getTowerResetCount() ? "zyt_00_cz" : "zyt_01_cz";
        resetBtn.GetComponent<BoxCollider>().enabled = hasResetTime < Singleton<GameData>.Instance.getTowerResetCount();
        // Clones of the hidden template sit in a row 95 units apart from x = -50 at y = 153: index
        // 0 is at -50, 1 at 45 and 2 at 140.
        for (int i = 0; i < monsterConfig.targetList.Count; i++)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(targetItem);
            gameObject.SetActive(true);
            gameObject.transform.parent = targetItem.transform.parent;
            gameObject.transform.localPosition = new Vector3(-50 + i * 95, 153f, 0f);
            gameObject.transform.localScale = UnityEngine.Vector3.one;
            gameObject.AddComponent<TargetItem>().InitData(monsterConfig.targetList[i]);
            tagertList.Add(gameObject);
        }
        // Reward slots use the same spacing at y = -138, and each gets itemInfOnPress.
        for (int j = 0; j < monsterConfig.rewardList.Count; j++)
        {
            GameObject gameObject2 = UnityEngine.Object.Instantiate(rewardItem);
            gameObject2.SetActive(true);
            gameObject2.transform.parent = rewardItem.transform.parent;
            gameObject2.transform.localPosition = new Vector3(-50 + j * 95, -138f, 0f);
            gameObject2.transform.transform.localScale = UnityEngine.Vector3.one;
            gameObject2.AddComponent<RewardItem>().InitData(monsterConfig.rewardList[j]);
            rewardList.Add(gameObject2);
            UIEventListener.Get(gameObject2).onPress = itemInfOnPress;
        }
        // Slot 1 gives the skin and weapon effect: an equipped item gives its type id and weapon
        // light, otherwise the skin is "0" and the effect is LIGHT_NONE.
        itemInfo itemBySlot = Singleton<GameData>.Instance._roleInfo.getItemBySlot(1);
        equipInfo _item = null;
        if (itemBySlot != null && itemBySlot.isEquip)
        {
            _item = (equipInfo)itemBySlot;
        }
        string selfSkin = (_item != null) ? _item.itemCount.typeId.ToString() : "0";
        byte selfWeaponEf = (byte)((_item != null) ? _item.getWeaponLight() : dataDefine.WEAPON_LIGHT.LIGHT_NONE);
        ushort jt = Singleton<GameData>.Instance.JobToTypeId(Singleton<GameData>.Instance._roleInfo.job);
        createObject createObject = new createObject();
        ushort typeId = 0;
        // Slot 8's type id goes to createRole, or 0 when that slot is missing or null.
        if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(8) && Singleton<GameData>.Instance._roleInfo.dItem[8] != null)
        {
            typeId = Singleton<GameData>.Instance._roleInfo.dItem[8].itemCount.typeId;
        }
        // The model arrives asynchronously. It is put on layer 5 (Unity's UI layer), parented
        // here, scaled by 100 and then recorded in objList.
        createObject.createRole(jt, typeId, Singleton<GameData>.Instance._roleInfo.playerid, delegate (createObject.OBJECT_INFO info)
        {
            info.parent.layer = 5;
            info.parent.transform.parent = base.transform;
            // Placement depends on parity. With 10 floors, floor 4 goes to (-466, 46) turned 180°
            // about Y, floor 10 to (-332, -236) turned, and floor 5 to (58, -294) unturned.
            info.parent.transform.localPosition = floor % 2 == 0 ? ((int)floor < this.towerMaxNum ? new Vector3(-466f, 46f, 0f) : new Vector3(-332f, -236f, 0f)) : new Vector3(58f, -294f, 0f);
            info.parent.transform.localScale = Vector3.one * 100f;
            info.sp.transform.localRotation = ((floor % 2 == 0) ? Quaternion.Euler(0, 180, 0) : Quaternion.Euler(0, 0, 0));
            info.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, new[] { "idle" }));
            info.sp.gameObject.layer = 5;
            info.sp.SetSortOrder(base.transform.GetComponent<UIPanel>().depth + 1);
            info.sp.SetSkin(selfSkin);
            info.sp.setWeaponEffect(selfWeaponEf);
            this.objList.Add(info.parent);
        });
        // Odd floors show this floor's first target at (-148, -294), turned 180°, and the next
        // floor's first target at (0, 46). This needs a config entry for floor + 1.
        if (floor % 2 != 0)
        {
            createObject createObject2 = new createObject();
            createObject2.createObj(monsterConfig.targetList[0], Singleton<GameData>.Instance._roleInfo.playerid, delegate (createObject.OBJECT_INFO info)
            {
                info.parent.layer = 5;
                info.parent.transform.parent = base.transform;
                info.parent.transform.localPosition = new Vector3(-148f, -294f, 0f);
                info.parent.transform.localScale = Vector3.one * 100f;
                info.sp.transform.localRotation = Quaternion.Euler(0, 180, 0);
                info.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, new[] { "idle" }));
                info.sp.gameObject.layer = 5;
                info.sp.SetSortOrder(base.transform.GetComponent<UIPanel>().depth + 1);
                this.objList.Add(info.parent);
            });
            monsterTowerConfig.monsterConfig monsterConfig3 = Singleton<GameData>.Instance._ldb.getMonsterTowerDic.dMonster[(floor + 1).ToString()];
            createObject createObject3 = new createObject();
            createObject3.createObj(monsterConfig3.targetList[0], Singleton<GameData>.Instance._roleInfo.playerid, delegate (createObject.OBJECT_INFO info)
            {
                info.parent.layer = 5;
                info.parent.transform.parent = base.transform;
                info.parent.transform.localPosition = new Vector3(0f, 46f, 0f);
                info.parent.transform.localScale = Vector3.one * 100f;
                info.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, new[] { "idle" }));
                info.sp.gameObject.layer = 5;
                info.sp.SetSortOrder(base.transform.GetComponent<UIPanel>().depth + 1);
                this.objList.Add(info.parent);
            });
        }
        else
        {
            // Even floors show only the first target: at (0, -236) on the last configured floor,
            // otherwise at (0, 46).
            createObject createObject4 = new createObject();
            createObject4.createObj(monsterConfig.targetList[0], Singleton<GameData>.Instance._roleInfo.playerid, delegate (createObject.OBJECT_INFO info)
            {
                info.parent.layer = 5;
                info.parent.transform.parent = base.transform;
                info.parent.transform.localPosition = ((floor == this.towerMaxNum) ? new Vector3(-0f, -236f, 0f) : new Vector3(0f, 46f, 0f));
                info.parent.transform.transform.localScale = Vector3.one * 100f;
                info.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, new[] { "idle" }));
                info.sp.gameObject.layer = 5;
                info.sp.SetSortOrder(base.transform.GetComponent<UIPanel>().depth + 1);
                this.objList.Add(info.parent);
            });
        }
        // With 10 floors, floor 10 gets the top background with the tiled layers and effect
        // hidden. Floor 9 swaps diUpPic's texture and hides light3 and light4. Floor 8 and below
        // restore the tiled layout.
        if (floor >= towerMaxNum - 1)
        {
            if (floor >= towerMaxNum)
            {
                this.diUpPic.gameObject.SetActive(false);
                this.diDownPic.gameObject.SetActive(false);
                this.diTop.gameObject.SetActive(true);
                this.spEffect.gameObject.SetActive(false);
            }
            else
            {
                Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/monsterTower/zyt_14_beij", null, delegate (Texture t, object p)
                {
                    this.diUpPic.mainTexture = t;
                });
                this.light3.gameObject.SetActive(false);
                this.light4.gameObject.SetActive(false);
            }
        }
        else
        {
            this.diUpPic.gameObject.SetActive(true);
            this.diDownPic.gameObject.SetActive(true);
            this.diTop.gameObject.SetActive(false);
            this.spEffect.gameObject.SetActive(true);
        }
        // Only a reset re-shows these nodes, which setWhenTop hides.
        if (isReset)
        {
            base.transform.Find("Floor").gameObject.SetActive(isReset);
            base.transform.Find("Right").gameObject.SetActive(isReset);
            base.transform.Find("Bg/TitleLabel").gameObject.SetActive(isReset);
        }
    }

    /// <summary>
    /// The topped-out view shows the reset counter and the top background, hides the floor, right
    /// and title nodes, spawns no slots, and places only the player at (8, -236), turned 180°.
    /// </summary>
    private void setWhenTop(byte hasResetTime)
    {
        short vipLv = ((int)Singleton<GameData>.Instance.getVipLv() >= 5) ? Singleton<GameData>.Instance.getVipLv() : ((short)0);
        fightCountLabel.text = ((Singleton<GameData>.Instance.getTowerResetCount() - hasResetTime) + "/" + (Singleton<GameData>.Instance.getTowerResetCount()));
        resetBtn.GetComponent<UISprite>().spriteName = ((hasResetTime >= Singleton<GameData>.Instance.getTowerResetCount()) ? "zyt_00_cz" : "zyt_01_cz");
        resetBtn.GetComponent<BoxCollider>().enabled = ((int)hasResetTime < Singleton<GameData>.Instance.getTowerResetCount());
        this.diUpPic.gameObject.SetActive(false);
        this.diDownPic.gameObject.SetActive(false);
        this.diTop.gameObject.SetActive(true);
        this.spEffect.gameObject.SetActive(false);
        base.transform.Find("Floor").gameObject.SetActive(value: false);
        base.transform.Find("Right").gameObject.SetActive(value: false);
        base.transform.Find("Bg/TitleLabel").gameObject.SetActive(value: false);
        // The skin, the weapon effect and the slot 8 type id are resolved exactly as in setTower.
        itemInfo itemBySlot = Singleton<GameData>.Instance._roleInfo.getItemBySlot(1);
        equipInfo _item = null;
        if (itemBySlot != null && itemBySlot.isEquip)
        {
            _item = (equipInfo)itemBySlot;
        }
        string selfSkin = (_item != null) ? _item.itemCount.typeId.ToString() : "0";
        byte selfWeaponEf = (byte)((_item != null) ? _item.getWeaponLight() : dataDefine.WEAPON_LIGHT.LIGHT_NONE);
        ushort jt = Singleton<GameData>.Instance.JobToTypeId(Singleton<GameData>.Instance._roleInfo.job);
        createObject createObject = new createObject();
        ushort typeId = 0;
        if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(8) && Singleton<GameData>.Instance._roleInfo.dItem[8] != null)
        {
            typeId = Singleton<GameData>.Instance._roleInfo.dItem[8].itemCount.typeId;
        }
        createObject.createRole(jt, typeId, Singleton<GameData>.Instance._roleInfo.playerid, delegate (createObject.OBJECT_INFO info)
        {
            info.parent.layer = 5;
            info.parent.transform.parent = base.transform;
            info.parent.transform.localPosition = new Vector3(8f, -236f, 0f);
            info.parent.transform.localScale = Vector3.one * 100f;
            info.sp.transform.localRotation = Quaternion.Euler(0, 180, 0);
            info.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, new[] { "idle" }));
            info.sp.gameObject.layer = 5;
            info.sp.SetSortOrder(base.transform.GetComponent<UIPanel>().depth + 1);
            info.sp.SetSkin(selfSkin);
            info.sp.setWeaponEffect(selfWeaponEf);
            this.objList.Add(info.parent);
        });
    }

    /// <summary>
    /// cb_getTowerInfo runs once in initData, cb_fight on each fight click, and cb_reset after a
    /// confirmed reset.
    /// </summary>
    public struct MonsterTowerData
    {
        public Action cb_getTowerInfo;

        public Action cb_fight;

        public Action cb_reset;
    }
}
