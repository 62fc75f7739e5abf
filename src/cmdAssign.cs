/*
 * Dispatches commands inside the process: each CMD value maps to a list of callbacks that take an
 * object array. Register appends a callback and UnRegister removes one. sendCmd passes its params
 * to every callback listed for the value, and clearAllcmd empties the whole table. Values are
 * grouped by prefix with explicit starting numbers, and some names are aliases of one value, so
 * they share one list.
 */
using System;
using System.Collections.Generic;
using Common;

public class cmdAssign : Singleton<cmdAssign>
{
    public enum CMD
    {
        NONE = 0,

        //sr-request
        sr_randomName = 1,
        sr_createRole = 2,
        sr_deleteRole = 3,
        sr_selectRole = 4,

        //gd-get Data

        gd_skillInfo = 5,
        gd_tacticalInfo = 6,
        gd_practice = 7,
        gd_equip,
        gd_item,
        gd_pet,
        gd_mail,
        gd_tsItem,
        gd_tradeItemInfo,
        gd_friendInfo,
        gd_lWork,
        gd_sportsPlayer,
        gd_rankInfo,
        gd_teamOpenChapter,
        gd_defTeamInfo,
        gd_singleTeam,
        gd_playerOnLineState,
        gd_teamInfo,
        gd_selfTeam,
        gd_dayActivity,
        gd_newGuideInfo,
        gd_tradeItemDetail,
        gd_trialBoss,
        gd_bossRoomNum,
        gd_towerInfo,
        gd_employInfo,
        gd_checkerboardInfo,
        gd_escortInfo,
        gd_vipBoxInfo,
        gd_coinOrders,
        gd_selfCoinOrders,
        gd_worldBossInfo,
        gd_WorldBossattackRank,

        //fc-前端操作
        fc_roleMove = 38,
        fc_practice,
        fc_eggMaking,
        fc_getNewPet,
        fc_taskNewPet,
        fc_tradeSellItem,
        fc_roleLvup,
        fc_skillLvup,
        fc_mailIsRead,
        fc_mailDel,
        fc_intoPvp,
        fc_sportsFight,
        fc_sportsTime,
        fc_cancelPvp,
        fc_sellItem,
        fc_buyItem,
        fc_takeMailItem,
        fc_signin,
        fc_tradeBuy,
        fc_tradeTakeCoins,
        fc_tradePutOff,
        fc_tradeGetBack,
        fc_gateSweep,
        fc_weaponResetAttr,
        fc_weaponStrengthen,
        fc_equipMake,
        fc_taskEquipMake,
        fc_buyCoins,
        fc_buyStrengh,
        fc_reqBossRoom,
        fc_roomInfo,
        fc_saveSingleTeam,
        fc_useItem,
        fc_petUseItem,
        fc_analyWeapon,
        fc_xifuQihun,
        fc_resetTower,
        fc_fightWin,
        fc_digTreasure,
        fc_getWorkReward,
        fc_materSync,
        fc_leaveFightRoom,
        fc_strengthAdd,
        fc_equipQualityUp,
        fc_equipQualityMove,
        fc_sportsFightOver,
        fc_clickOnePlace,
        fc_saveTactical,
        fc_clickOneNPC,
        fc_employPlayer,
        fc_buyEmployerVit,
        fc_getTeamVit,
        fc_useTacticalBook,
        fc_useQiHunStone,
        fc_chapterProgress,
        fc_openChapterBox,
        fc_dayAnswer,
        fc_throwTheDice,
        fc_buyDice,
        fc_getDartbox,
        fc_finishDartbox,
        fc_requestDartFight,
        fc_plunderDart,
        fc_activeExchange,
        fc_roleAttrPoints,
        fc_buyVIPBox,
        fc_sellCoins,
        fc_getBackCoinOrder,
        fc_getWorldBossBox,
        fc_getWorldBossRank,
        fc_worldBossFight,
        fc_petUseBook,
        fc_petForgetSkill,
        fc_petUnlockSkill,
        fc_petUpStar,
        fc_releasePet,
        fc_revertPet,
		fc_petExpChange,
        fc_petAddGrow,
        fc_petProficiency,

        //nf_notify

        nf_coins = 118,
        nf_diamond,
        nf_sportsNum,
        nf_fatigue,
        nf_itemCount,
        nf_itemDel,
        nf_newItem,
        nf_newPet,
        nf_petDel,
        nf_newMail,
        nf_itemSlotChange,
        nf_teamWeaponChange,
        nf_roleExp,
        nf_fightPetChange,
        nf_teamJoin,
        nf_teamRoleChange,
        nf_queryJoinGate,
        nf_queryJoinTeam,
        nf_joinGate,
        nf_objectMove,
        nf_equipAttrChange,
        nf_equipQualityChange,
        nf_tacExpChange,
        nf_subFriend,
        nf_queryFriend,
        nf_addFriend,
        nf_dayTask,
        nf_updatePetInfo,
        nf_openNewGate,
        nf_bossRoomSelect,
        nf_showRedPoint,
        nf_hideRedPoint,
        nf_onAndOffLine,
        nf_rechargeDiamond,
        nf_monthCard,
        nf_changeVipExp,
        nf_acceptRound,
        nf_animData,
        nf_fightOver,
        nf_roleChangeSence,
        nf_checkerBoardScore,

        /// <summary>
        /// The ts_ members carry on from nf_checkerBoardScore (158) and take 159 to 161.
        /// </summary>
        ts_addFriend,
        ts_delFriend,
        ts_chat,

        // Red-dot requests from the screens: they show or hide the dot as nf_showRedPoint and
        // nf_hideRedPoint do, so they share those listeners.
        ui_redPoint = nf_showRedPoint,
        redpoint_add = nf_showRedPoint,
        ui_cancelRedPoint = nf_hideRedPoint,
        redpoint_remove = nf_hideRedPoint,
        /// <summary>
        /// The names from here down also equal nf_hideRedPoint (149), so the dictionary treats them
        /// as one key. Sending any of them runs every callback registered under any of them,
        /// nf_hideRedPoint included.
        /// </summary>
        CMD_CLTOSV_RED_DOT = nf_hideRedPoint,
        ReqFriend = nf_hideRedPoint,
        fc_getRedPoint = nf_hideRedPoint,
        UPDATE_REDPOINT = nf_hideRedPoint,
        ld_recheck = nf_hideRedPoint
    }

    /// <summary>
    /// There is one callback list per command value. A list stays in the table even after
    /// UnRegister empties it, and sendCmd then simply loops zero times.
    /// </summary>
    private Dictionary<CMD, List<Action<object[]>>> _dCmdCb = new Dictionary<CMD, List<Action<object[]>>>();

    public void sendCmd(CMD type,params object[] _params)
    {
        // A command that no one registered for is ignored.
        if (_dCmdCb.ContainsKey(type))
        {
            List<Action<object[]>> cbs = _dCmdCb[type];
            int count = cbs.Count;
            // The loop runs from the last callback to the first, using the count read before it
            // starts. A callback that unregisters itself does not make the next one be skipped,
            // and a callback added during dispatch waits for the next send.
            for (int i = count;i > 0; i--)
            {
                cbs[i-1](_params);
            }
        }
    }
  
    /// <summary>
    /// Duplicates are not checked, so registering the same delegate twice makes sendCmd call it
    /// twice.
    /// </summary>
    public void Register(CMD type, Action<object[]> cb)
    {
        if (_dCmdCb.ContainsKey(type))
        {
            _dCmdCb[type].Add(cb);
        }
        else
        {
            List<Action<object[]>> sList = new List<Action<object[]>>();
            sList.Add(cb);
            _dCmdCb[type] = sList;
        }
    }

    public void UnRegister(CMD type, Action<object[]> cb)
    {
        if (_dCmdCb.ContainsKey(type))
        {
            // List.Remove drops only the first matching delegate and does nothing if the delegate
            // is absent.
            _dCmdCb[type].Remove(cb);
        }
    }

    public void clearAllcmd()
    {
        // Drops the lists for every command at once, so earlier Register calls must be repeated
        // for callbacks to fire again.
        _dCmdCb.Clear();
    }

}
