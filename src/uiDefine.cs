/*
 * Supplies the base class that UI panels derive from and the table that maps each panel type to
 * its prefab path. _baseUi declares the lifecycle uiMgr drives: initRes loads a panel's resources
 * and reports back, onShow and setSortOrder run when it appears, and onHide runs when it is
 * closed. It also offers a recursive helper that gives every nested label the game's second font.
 * uiDefine lists the panel types as byte values, adds alias names for some of them, and fills a
 * dictionary in its constructor that getUiPath reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

public abstract class _baseUi:MonoBehaviour
{
    /// <summary>
    /// uiMgr calls this once on each fresh instance and casts the object passed to cb_finished to
    /// _baseUi. It registers and shows the panel only when that callback arrives, so a panel that
    /// never calls back is never shown.
    /// </summary>
    public abstract void initRes(Action<UnityEngine.Object> cb_finished);
    public abstract void onShow();
    public abstract void onHide();
    /// <summary>
    /// uiMgr passes a running value that starts at 50 and rises by five times the number of open
    /// panels, so a panel opened later receives a larger number.
    /// </summary>
    public abstract void setSortOrder(int sortOrder);

    public abstract void initData(System.Object data);

    /// <summary>
    /// Starts from the children of t, so a label sitting on t itself keeps its font.
    /// </summary>
    public void setFont(Transform t)
    {
        setLabelFont(t, Singleton<GameData>.Instance._font2);
    }
    void setLabelFont(Transform t, Font font)
    {
        // Depth-first: each child is checked for a UILabel and then its own subtree is walked, so
        // descendants at every depth are reached.
        for (int i = 0; i < t.childCount; i++)
        {
            UILabel label = t.GetChild(i).GetComponent<UILabel>();
            if (label != null)
            {
                label.trueTypeFont = font;
            }
            setLabelFont(t.GetChild(i), font);
        }
    }
}

public class uiDefine
{
    /// <summary>
    /// ui列表
    /// </summary>
    public enum UI_TYPE : byte
    {
        /// <summary>
        /// 登录
        /// </summary>
        UI_LOGIN_INIT,
        /// <summary>
        /// 选择登陆
        /// </summary>
        UI_LOGIN,
        /// <summary>
        /// 注册
        /// </summary>
        UI_REGISTER,
        /// <summary>
        /// 公告
        /// </summary>
        UI_NOTICE,
        /// <summary>
        /// 选区
        /// </summary>
        UI_SELAREA,
        /// <summary>
        /// 选择角色
        /// </summary>
        UI_SELECTROLE,
        /// <summary>
        /// 创建角色
        /// </summary>
        UI_CREATEROLE,
        /// <summary>
        /// 角色信息
        /// </summary>
        UI_PLAYERINFO,
        /// <summary>
        /// 宠物信息
        /// </summary>
        UI_SMALLPETINFO,
        /// <summary>
        /// 背包物体信息
        /// </summary>
        UI_POPITEMINFO,
        /// <summary>
        /// 卡包开宝箱
        /// </summary>
        UI_POPBP,
        /// <summary>
        /// 战斗胜利界面
        /// </summary>
        UI_FIGHTRESULTWIN,
        /// <summary>
        /// 战斗失败界面
        /// </summary>
        UI_FIGHTRESULTFAIL,
        /// <summary>
        /// NPC对话
        /// </summary>
        UI_NPCTALK,
        /// <summary>
        /// 获得宠物
        /// </summary>
        UI_GETPET,
        /// <summary>
        /// 宠物进阶（转换）界面
        /// </summary>
        UI_PETEVOLVE,
        /// <summary>
        /// 添加宠物经验物品（功法学习）
        /// </summary>
        UI_KONGFU,
        /// <summary>
        /// 仓库
        /// </summary>
        UI_WAREHOUSE,
        /// <summary>
        /// 彩蛋孵化
        /// </summary>
        UI_EGGHATCH,
        /// <summary>
        /// 兑换
        /// </summary>
        UI_EXCHANGE,
        /// <summary>
        /// 兑换选择
        /// </summary>
        UI_ITEMCHOOSE,
        /// <summary>
        /// 战斗靶子界面
        /// </summary>
        UI_SHOWTARGET,
        /// <summary>
        /// 关卡信息界面
        /// </summary>
        UI_GATEINFO,
        /// <summary>
        /// 首充
        /// </summary>
        UI_FIRSTCHARGE,
        /// <summary>
        /// 战斗规则界面
        /// </summary>
        UI_FIGHTRULES,
        /// <summary>
        /// 充值成功
        /// </summary>
        UI_PAYSUCCESS,
        /// <summary>
        /// 领取武器界面
        /// </summary>
        UI_GIVEWEAPON,
        /// <summary>
        /// 教学兑换
        /// </summary>
        UI_EXCHANGETEACH,
        /// <summary>
        /// 怪物图鉴
        /// </summary>
        UI_MONSTERINFO,
        /// <summary>
        /// 大富翁
        /// </summary>
        UI_RICHMAN,
        /// <summary>
        /// 玩家人物模型界面
        /// </summary>
        UI_ROLEINFO,
        /// <summary>
        /// 通天塔 布阵
        /// </summary>
        UI_TACTICAL,
        /// <summary>
        /// 签到
        /// </summary>
        UI_SIGNIN,
        /// <summary>
        /// 邮件
        /// </summary>
        UI_EMAIL,
        /// <summary>
        /// 副本关卡创建队伍
        /// </summary>
        UI_CREATETEAM,
        /// <summary>
        /// 买卖
        /// </summary>
        UI_BUYSELL,
        /// <summary>
        /// 队伍等待界面
        /// </summary>
        UI_TEAMWAIT,
        /// <summary>
        /// 商店
        /// </summary>
        UI_SHOP,
        /// <summary>
        /// 斗武场 避免冲突 已被使用
        /// </summary>
        UI_FIGHTSPORT,
        /// <summary>
        /// 铁匠铺
        /// </summary>
        UI_BLACKSMITh,
        /// <summary>
        /// 排行榜
        /// </summary>
        UI_RANK,
        /// <summary>
        /// 好友
        /// </summary>
        UI_FRIEND,
        /// <summary>
        /// 发送邮件界面
        /// </summary>
        UI_SENDMAIL,
        /// <summary>
        /// 任务界面
        /// </summary>
        UI_TASK,
        /// <summary>
        /// 宠物分析
        /// </summary>
        UI_PetAnalyse,
        /// <summary>
        /// 宠物界面
        /// </summary>
        UI_PET,
        /// <summary>
        /// 宠物详情（学习笔记）
        /// </summary>
        UI_PETINFO,
        /// <summary>
        /// 技能信息弹窗
        /// </summary>
        UI_POPSKILLINFO,
        /// <summary>
        /// 精简界面
        /// </summary>
        UI_TRIAL,
        /// <summary>
        /// 魔界boss等待界
        /// </summary>
        UI_BOSSWAIT,
        /// <summary>
        /// 魔界boss房间等待
        /// </summary>
        UI_BOSSROOMWAIT,
        /// <summary>
        /// 添加宠物经验界面
        /// </summary>
        UI_ADDPETEXP,
        /// <summary>
        /// 宠物学习技能
        /// </summary>
        UI_PETLearnSKILL,
        /// <summary>
        /// 斗武战斗结果界面
        /// </summary>
        UI_SPORTRESULT,
        /// <summary>
        /// 通讯塔奖章属性详情
        /// </summary>
        UI_TACTICALINFO,
        /// <summary>
        /// 购买金币界面
        /// </summary>
        UI_BUYCOIN,
        /// <summary>
        /// 购买钻石界面
        /// </summary>
        UI_BUYDIAMOND,
        /// <summary>
        /// 通讯塔界面
        /// </summary>
        UI_MONSTERTOWER,
        /// <summary>
        /// 精简购买活力
        /// </summary>
        UI_BUYVIT,
        /// <summary>
        /// 精简弹出道具
        /// </summary>
        UI_SMALLPOPINFO,
        /// <summary>
        /// 解锁界面
        /// </summary>
        UI_DEBLOCKING,
        /// <summary>
        /// vip说明界面
        /// </summary>
        UI_VIPINFO,
        /// <summary>
        /// 充电器充电界面
        /// </summary>
        UI_CHARGEDART,
        /// <summary>
        /// 封魔之心
        /// </summary>
        UI_QUESTION,
        /// <summary>
        /// 活动界面
        /// </summary>
        UI_ACTIVITY,
        /// <summary>
        /// boss界面
        /// </summary>
        UI_BOSS,
        /// <summary>
        /// 开宝箱界面
        /// </summary>
        UI_OPENBOX,
        /// <summary>
        /// 合成界面
        /// </summary>
        UI_COMPOUND,
        /// <summary>
        /// 大聊天界面
        /// </summary>
        UI_CHAT_BIG,
        /// <summary>
        /// 小聊天界面
        /// </summary>
        UI_CHAT_SMALL,
        /// <summary>
        /// 主界面
        /// </summary>
        UI_MAIN,
        /// <summary>
        /// 类似关卡，进入普通关卡界面
        /// </summary>
        UI_INTOCHAPTER,
        /// <summary>
        /// 类似关卡，进入选择关卡界面
        /// </summary>
        UI_CHAPTER,
        /// <summary>
        /// 战斗中聊天界面
        /// </summary>
        UI_FIGHTCHAT,
        /// <summary>
        /// 关卡扫荡界面
        /// </summary>
        UI_SWEEPGATE,
        // Other names callers use for the screens above.
        UI_DEBLOCKINGPANEL = UI_DEBLOCKING, UI_RULES_FIGHTING = UI_FIGHTRULES, FIGHT_SPORT_RULES_UI = UI_FIGHTRULES,
        /// <summary>
        /// Aliases share the numeric value of the member they name, so they reach the same
        /// dictionary entry, the same prefab path and, in uiMgr, the same cached panel. Showing
        /// SHOP_UI while UI_SHOP is open re-shows that one instance.
        /// </summary>
        SHOP_UI = UI_SHOP, UI_RICH_MAN_SHOP = UI_SHOP, UI_OpenBox_Panel = UI_OPENBOX, UI_KONGFUSTUDY = UI_KONGFU,
        /// <summary>
        /// Aliases add no new values, so Enum.ToString on such a value may print either name. The
        /// byte base type still caps the enum at 256 distinct values, and UI_AUCTION resolves to
        /// the buy-coin prefab.
        /// </summary>
        UI_RANK_PANEL = UI_RANK, UI_BLACKSMITH = UI_BLACKSMITh, UI_AUCTION = UI_BUYCOIN
    }

    /// <summary>
    /// Keyed by enum value and filled once per uiDefine; uiMgr holds a single uiDefine, so the
    /// table is built once per manager.
    /// </summary>
    private Dictionary<UI_TYPE, string> _dUiType = new Dictionary<UI_TYPE, string>();

    /// <summary>
    /// Each of the 75 distinct enum values gets exactly one path here. Dictionary.Add throws
    /// ArgumentException on a repeated key, so an extra line for an alias such as SHOP_UI would
    /// break the constructor, because it is the same key as UI_SHOP.
    /// </summary>
    public uiDefine()
    {
        // uiMgr.createUi passes these strings unchanged to resLoad.loadResAsync, so each must
        // match the asset location exactly.
        _dUiType.Add(UI_TYPE.UI_LOGIN_INIT, "Prefab/ui/Login/UI_Login_Panel");
        _dUiType.Add(UI_TYPE.UI_LOGIN, "Prefab/ui/Login/UI_RegisterLogin_Panel");
        _dUiType.Add(UI_TYPE.UI_REGISTER, "Prefab/ui/Login/UI_Register_Panel");
        _dUiType.Add(UI_TYPE.UI_NOTICE, "Prefab/ui/Login/UI_Notice_Panel");
        _dUiType.Add(UI_TYPE.UI_SELAREA, "Prefab/ui/Login/UI_SelArea_Panel");
        // These two sit in their own folders and drop the UI_ prefix, which is why paths cannot be
        // built from enum names and must be listed one by one.
        _dUiType.Add(UI_TYPE.UI_SELECTROLE, "Prefab/ui/SelectRole/SelectRole_Panel");
        _dUiType.Add(UI_TYPE.UI_CREATEROLE, "Prefab/ui/CreateRole/CreateRole_Panel");
        _dUiType.Add(UI_TYPE.UI_PLAYERINFO, "Prefab/ui/PlayerInfo/UI_PlayerInfo_Panel");
        _dUiType.Add(UI_TYPE.UI_POPITEMINFO, "Prefab/ui/PopupInfo/UI_PopupInfo_Panel");
        _dUiType.Add(UI_TYPE.UI_POPBP, "Prefab/ui/PopBp/UI_PopBP_Panel");
        // Insertion order differs from enum order; lookups are by key, so the order of these Add
        // calls has no effect.
        _dUiType.Add(UI_TYPE.UI_SMALLPETINFO, "Prefab/ui/SmallPetInfo/UI_SmallPetInfo_Panel");
        _dUiType.Add(UI_TYPE.UI_FIGHTRESULTWIN, "Prefab/ui/FightResult/UI_FightResultWin_Panel");
        _dUiType.Add(UI_TYPE.UI_FIGHTRESULTFAIL, "Prefab/ui/FightResult/UI_FightResultFail_Panel");
        _dUiType.Add(UI_TYPE.UI_NPCTALK, "Prefab/ui/NpcTalk/UI_NPCTalk_Panel");
        _dUiType.Add(UI_TYPE.UI_GETPET, "Prefab/ui/getPet/UI_GetPet_Panel");
        // This prefab has no _Panel suffix, unlike most entries, and shares the Pet folder with
        // the pet, add-experience and learn-skill panels.
        _dUiType.Add(UI_TYPE.UI_PETEVOLVE, "Prefab/ui/Pet/UI_PetEvolve");
        _dUiType.Add(UI_TYPE.UI_COMPOUND, "Prefab/ui/Compound/UI_Compound_Panel");
        _dUiType.Add(UI_TYPE.UI_KONGFU, "Prefab/ui/KongFuStudy/UI_KongFuStudy_Panel");
        _dUiType.Add(UI_TYPE.UI_WAREHOUSE, "Prefab/ui/warehouse/UI_Warehouse_Panel");
        _dUiType.Add(UI_TYPE.UI_EGGHATCH, "Prefab/ui/EggHatch/UI_EggHatch_Panel");
        _dUiType.Add(UI_TYPE.UI_EXCHANGE, "Prefab/ui/exchange/UI_Exchange_Panel");
        _dUiType.Add(UI_TYPE.UI_ITEMCHOOSE, "Prefab/ui/exchange/UI_ItemChoose_Panel");
        // Lives in the fight folder with a lower-case name and no UI_ prefix or _Panel suffix.
        _dUiType.Add(UI_TYPE.UI_SHOWTARGET, "Prefab/ui/fight/showTarget");
        _dUiType.Add(UI_TYPE.UI_GATEINFO, "Prefab/ui/gateInfo/UI_gateInfo_Panel");
        _dUiType.Add(UI_TYPE.UI_FIRSTCHARGE, "Prefab/ui/firstcharge/UI_FirstCharge_Panel");
        // Also reached through UI_RULES_FIGHTING and FIGHT_SPORT_RULES_UI. It shares the
        // FightSport folder with the sport panel and the sport-result panel.
        _dUiType.Add(UI_TYPE.UI_FIGHTRULES, "Prefab/ui/FightSport/UI_FightRules_Panel");
        _dUiType.Add(UI_TYPE.UI_PAYSUCCESS, "Prefab/ui/BuyDiamond/UI_paySuccess_Panel");
        _dUiType.Add(UI_TYPE.UI_GIVEWEAPON, "Prefab/ui/GiveWeapon/UI_GiveWeapon_Panel");
        _dUiType.Add(UI_TYPE.UI_EXCHANGETEACH, "Prefab/ui/exchange/UI_ExchangeTeach_Panel");
        _dUiType.Add(UI_TYPE.UI_MONSTERINFO, "Prefab/ui/monsterInfo/UI_MonsterInfo_Panel");
        _dUiType.Add(UI_TYPE.UI_CHARGEDART, "Prefab/ui/ChargeDart/UI_ChargeDart_Panel");
        _dUiType.Add(UI_TYPE.UI_QUESTION, "Prefab/ui/Question/UI_Question_Panel");
        _dUiType.Add(UI_TYPE.UI_RICHMAN, "Prefab/ui/RichMan/UI_RichMan_Panel");
        _dUiType.Add(UI_TYPE.UI_ACTIVITY, "Prefab/ui/Activity/UI_Activity_Panel");
        _dUiType.Add(UI_TYPE.UI_BOSS, "Prefab/ui/Boss/UI_Boss_Panel");
        // Lies directly under Prefab/ui with no subfolder; the alias UI_OpenBox_Panel reaches this
        // same entry.
        _dUiType.Add(UI_TYPE.UI_OPENBOX, "Prefab/ui/UI_OpenBox_Panel");

        // The blank gaps between groups of Add calls carry no meaning; a new entry can go anywhere
        // in the constructor.
        _dUiType.Add(UI_TYPE.UI_ROLEINFO, "Prefab/ui/RoleInfo/UI_RoleInfo_Panel");
        _dUiType.Add(UI_TYPE.UI_TACTICAL, "Prefab/ui/Tactical/UI_Tactical_Panel");
        _dUiType.Add(UI_TYPE.UI_SIGNIN, "Prefab/ui/SignIn/UI_SignIn_Panel");
        _dUiType.Add(UI_TYPE.UI_EMAIL, "Prefab/ui/Mail/UI_Mail_Panel");
        _dUiType.Add(UI_TYPE.UI_CREATETEAM, "Prefab/ui/CreateTeam/UI_CreateTeam_Panel");
        _dUiType.Add(UI_TYPE.UI_BUYSELL, "Prefab/ui/BuySell/UI_BuySell_Panel");
        _dUiType.Add(UI_TYPE.UI_TEAMWAIT, "Prefab/ui/TeamWait/UI_TeamWait_Panel");
        // Also serves SHOP_UI and UI_RICH_MAN_SHOP, so all three names open one shared instance.
        _dUiType.Add(UI_TYPE.UI_SHOP, "Prefab/ui/Shop/UI_Shop_Panel");
        _dUiType.Add(UI_TYPE.UI_FIGHTSPORT, "Prefab/ui/FightSport/UI_FightSport_Panel");
        // Keyed by UI_BLACKSMITh; the alias UI_BLACKSMITH reaches the same path.
        _dUiType.Add(UI_TYPE.UI_BLACKSMITh, "Prefab/ui/Blacksmith/UI_Blacksmith_Panel");
        _dUiType.Add(UI_TYPE.UI_RANK, "Prefab/ui/Rank/UI_Rank_Panel");
        _dUiType.Add(UI_TYPE.UI_FRIEND, "Prefab/ui/Friend/UI_Friend_Panel");
        // Mail and send-mail share a folder but are different keys, so uiMgr keeps a separate
        // instance of each and both can be open at once.
        _dUiType.Add(UI_TYPE.UI_SENDMAIL, "Prefab/ui/Mail/UI_SendMail_Panel");
        _dUiType.Add(UI_TYPE.UI_TASK, "Prefab/ui/Task/UI_Task_Panel");
        _dUiType.Add(UI_TYPE.UI_PetAnalyse, "Prefab/ui/PetAnalyse/UI_PetAnalyse_Panel");
        _dUiType.Add(UI_TYPE.UI_PET, "Prefab/ui/Pet/UI_Pet_Panel");
        _dUiType.Add(UI_TYPE.UI_TRIAL, "Prefab/ui/Trial/UI_Trial_Panel");
        // The two boss-wait panels share the BossWait folder but are separate prefabs and separate
        // uiMgr instances.
        _dUiType.Add(UI_TYPE.UI_BOSSWAIT, "Prefab/ui/BossWait/UI_BossWait_Panel");
        _dUiType.Add(UI_TYPE.UI_BOSSROOMWAIT, "Prefab/ui/BossWait/UI_BossRoomWait_Panel");
        _dUiType.Add(UI_TYPE.UI_ADDPETEXP, "Prefab/ui/Pet/UI_AddPetExp_Panel");
        _dUiType.Add(UI_TYPE.UI_PETLearnSKILL, "Prefab/ui/Pet/UI_PetLearnSkill_Panel");
        _dUiType.Add(UI_TYPE.UI_SPORTRESULT, "Prefab/ui/FightSport/UI_SportsResult_Panel");
        _dUiType.Add(UI_TYPE.UI_TACTICALINFO, "Prefab/ui/TacticalInfo/UI_TacticalInfo_Panel");
        // UI_AUCTION is an alias of this value, so it loads this buy-coin prefab.
        _dUiType.Add(UI_TYPE.UI_BUYCOIN, "Prefab/ui/BuyCoin/UI_BuyCoin_Panel");
        _dUiType.Add(UI_TYPE.UI_BUYDIAMOND, "Prefab/ui/BuyDiamond/UI_BuyDiamond_Panel");
        _dUiType.Add(UI_TYPE.UI_BUYVIT, "Prefab/ui/BuyVit/UI_BuyVit_Panel");
        // Both chat prefabs drop the _Panel suffix and share the Chat folder.
        _dUiType.Add(UI_TYPE.UI_CHAT_BIG, "Prefab/ui/Chat/UI_Chat_Big");
        _dUiType.Add(UI_TYPE.UI_CHAT_SMALL, "Prefab/ui/Chat/UI_Chat_Small");
        _dUiType.Add(UI_TYPE.UI_MAIN, "Prefab/ui/Main/UI_Main_Panel");

        _dUiType.Add(UI_TYPE.UI_MONSTERTOWER, "Prefab/ui/MonsterTower/UI_MonsterTower_Panel");
        _dUiType.Add(UI_TYPE.UI_SMALLPOPINFO, "Prefab/ui/PopupInfo/UI_SmallPopInfo_Panel");
        // Also reached through the alias UI_DEBLOCKINGPANEL.
        _dUiType.Add(UI_TYPE.UI_DEBLOCKING, "Prefab/ui/Deblocking/UI_Deblocking_Panel");
        _dUiType.Add(UI_TYPE.UI_VIPINFO, "Prefab/ui/VipInfo/UI_VipInfo_Panel");

        _dUiType.Add(UI_TYPE.UI_PETINFO, "Prefab/ui/petInfo/UI_PetInfo_Panel");
        _dUiType.Add(UI_TYPE.UI_POPSKILLINFO, "Prefab/ui/PopSkillInfo/UI_PopSkillInfo_Panel");
        // Spelled with a lower-case _panel suffix, exactly as the asset path must read.
        _dUiType.Add(UI_TYPE.UI_INTOCHAPTER, "Prefab/ui/Chapter/UI_IntoChapter_panel");
        _dUiType.Add(UI_TYPE.UI_CHAPTER, "Prefab/ui/Chapter/UI_Chapter");
        _dUiType.Add(UI_TYPE.UI_FIGHTCHAT, "Prefab/ui/FightChat/UI_FightChat_Panel");
        // Folder and prefab are spelled SwepGate, which differs from the enum name, so the path
        // must be kept exactly as written.
        _dUiType.Add(UI_TYPE.UI_SWEEPGATE, "Prefab/ui/SwepGate/UI_SwepGate_Panel");
    }

    /// <summary>
    /// Returns null for a type with no entry instead of throwing. uiMgr.createUi checks for that
    /// null and reports failure to every waiting caller.
    /// </summary>
    public string getUiPath(UI_TYPE type)
    {
        string result = null;
        if (_dUiType.ContainsKey(type))
        {
            result = _dUiType[type];
        }

        return result;
    }


}
