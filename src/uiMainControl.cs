/*
 * Opens the game's panels from the main screen and hands each one the data and callbacks it needs.
 * Each show method asks uiMgr.showUi for a panel, and inside the callback it gets the panel,
 * builds a panel-specific data object from the role state held by GameData, and passes it to
 * initData. Most callbacks turn user actions into sendPack requests. Some requests carry a reply
 * handler that feeds the reply to deal_recv before the code reads GameData again. The one piece of
 * shared state is _uiMain, which showUiMain records and most close callbacks use later. The hero
 * panel's sort action also plans slot swaps for the bag through CalcChange and find.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using dataDefine;
using structDefine;

/// <summary>
/// Other code reaches the single instance through Common.Singleton&lt;uiMainControl&gt;.Instance,
/// as the chat head-click callbacks in this class do to reopen the player info panel.
/// </summary>
public class uiMainControl : Common.Singleton<uiMainControl>
{
    /// <summary>
    /// The main screen panel, used by close callbacks to call hideClickEf or hideTeamCircle. It
    /// stays null until showUiMain's show callback calls setUiMain, so any of those close callbacks
    /// would throw a NullReferenceException if it fired before the main screen had been shown.
    /// </summary>
    private UI_Main  _uiMain = null;

    /// <summary>
    /// Called from showUiMain before the main panel's initData, so every panel opened from the main
    /// screen sees a non-null _uiMain.
    /// </summary>
    public void setUiMain(UI_Main main)
    {
        _uiMain = main;
    }

    /// <summary>
    /// Shows the role info panel. The data object is built only when uiMgr calls back with the
    /// panel, so every value reflects GameData at that moment, not at the time of the call.
    /// </summary>
    public void showHero(byte page = 0)
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_RoleInfo_Panel>(uiDefine.UI_TYPE.UI_ROLEINFO, delegate(_baseUi ui)
        {
            var pData = new UI_RoleInfo_Panel.D_RoleInfo();
            pData.roleInfo = Common.Singleton<GameData>.Instance._roleInfo;
            // Reads the experience needed for the level the role has now. RoleLVUp below
            // recomputes this field on the same object after a successful level-up.
            pData.nextLevelExp = Common.Singleton<GameData>.Instance.getLvUpNeedExp(Common.Singleton<GameData>.Instance._roleInfo.lv);
            // Closing the panel also clears the click effect on the main screen, which depends on
            // _uiMain having been set by showUiMain.
            pData.CloseUI = delegate()
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_ROLEINFO);
                _uiMain.hideClickEf();
            };
            pData.SkillUp = delegate(ushort id)
            {
                // Only the last two decimal digits of the skill id are kept as the slot position,
                // so id 1203 sends position 3. The result is always 0 to 99 and fits in a byte.
                byte pos = (byte)(id % 100);
                sendPack.SkillLvUp(pos);
            };
            pData.RoleLVUp = delegate()
            {
                // The reply handler runs fn_0x35_0x1A on the response. Only when that returns true
                // is nextLevelExp recomputed from the level now stored in _roleInfo. pData is
                // captured by the closure, so the change lands in the object the panel already
                // holds.
                sendPack.RoleLvUp(true, delegate(uint s, ParsePack p, deal_recv d)
                {
                    if (d.fn_0x35_0x1A(p, s))
                    {
                        pData.nextLevelExp = Common.Singleton<GameData>.Instance.getLvUpNeedExp(Common.Singleton<GameData>.Instance._roleInfo.lv);
                    }
                });
            };
            //put on
            pData.PutOn = delegate(ushort id, ushort nid)
            {
                // Sends the slot change and passes the server's reply to fn_0x35_0x19. Nothing
                // else is updated here.
                sendPack.ItemChangeSlot(id, nid, true, delegate(uint s, ParsePack p, deal_recv d)
                {
                    d.fn_0x35_0x19(p, s);
                });
            };
            //sort
            pData.SortOrder = delegate()
            {
                // Collects only the items whose slot checkInBag accepts, so equipped items in
                // other slots stay out of the sort and the swap plan.
                List<itemInfo> itemList = new List<itemInfo>();
                foreach (itemInfo pItem in Common.Singleton<GameData>.Instance._roleInfo.dItem.Values)
                {
                    if (Common.Singleton<GameData>.Instance.checkInBag(pItem.slot)) itemList.Add(pItem);
                }

                // Orders items by iType ascending. Within one type, two equipment items are then
                // ordered by job and then by level, both ascending. Example: two equipment items
                // with the same iType and job, one at lv 30 and one at lv 20, give lv 20 first.
                itemList.Sort(delegate(itemInfo a, itemInfo b)
                {
                    if (a.iType < b.iType)
                    {
                        return -1;
                    }
                    else if (a.iType > b.iType)
                    {
                        return 1;
                    }
                    else
                    {
                        // The casts treat isEquip as a promise that the item is an equipInfo. If a
                        // flagged item were some other itemInfo, the cast would throw
                        // InvalidCastException.
                        if (a.isEquip && b.isEquip)
                        {
                            if (((equipInfo)a).job < ((equipInfo)b).job)
                            {
                                return -1;
                            }
                            else if (((equipInfo)a).job > ((equipInfo)b).job)
                            {
                                return 1;
                            }
                            else
                            {
                                if (((equipInfo)a).lv < ((equipInfo)b).lv)
                                {
                                    return -1;
                                }
                                else if (((equipInfo)a).lv > ((equipInfo)b).lv)
                                {
                                    return 1;
                                }
                                else return 0;
                            }
                        }
                        // A tie between items of the same type where at least one is not equipment
                        // counts as equal. List.Sort is not stable, so the relative order of such
                        // items can change between sorts.
                        return 0;
                    }
                });
                // Turns the sorted order into swap requests. The item at sorted index k is meant
                // to end up in slot 20 + k.
                CalcChange(itemList);
            };
            //qihun
            pData.qiHun = delegate()
            {
                sendPack.Qihun(true);
            };
            //qihun use
            pData.useQihunStone = delegate(ushort slot)
            {
                sendPack.useQiHunStone(slot, true);
            };
            ui.initData(pData);
        });
    }

    /// <summary>
    /// Plans and sends the slot swaps that lay out lsItem in order starting at slot 20. It replays
    /// every swap on a private copy of the slot map, so each later lookup by find sees where items
    /// sit after the earlier swaps. Each recorded move was worked out against the layout left by
    /// the moves before it.
    /// </summary>
    public void CalcChange(List<itemInfo> lsItem)
    {
        // Maps each target slot to the slot its item is moved from. Every target slot is visited
        // once, so Add never meets a duplicate key.
        Dictionary<ushort, ushort> l_ex = new Dictionary<ushort, ushort>();
        // The copy constructor copies the slot-to-item entries, so the swaps simulated below never
        // change _roleInfo.dItem itself. The item objects are still shared, which is why find can
        // match them by reference.
        Dictionary<ushort, itemInfo> dPreItemInfo = new Dictionary<ushort, itemInfo>(Common.Singleton<GameData>.Instance._roleInfo.dItem);
        // Covers the 40 slots from 20 to 59. Slot i pairs with list index i - 20, and slots past
        // the end of lsItem get MaxValue from find and are skipped.
        for (ushort i = 20; i < 60; i++)
        {
            // Gets the slot where the item wanted at slot i currently sits in the simulated map.
            ushort findIdx = find(lsItem, dPreItemInfo, i);
            // No move is needed when the item is already in place or when there is nothing to
            // place. Example: list [X, Y] with map {20: Y, 21: X}. At i = 20, find returns 21, so
            // X and Y swap in the map and 20 maps to 21. At i = 21, Y is already there.
            if (i != findIdx && findIdx != UInt16.MaxValue)
            {
                itemInfo idxA = null;
                itemInfo idxB = null;
                // An empty target slot leaves idxA null.
                if (dPreItemInfo.ContainsKey(i))
                {
                    idxA = dPreItemInfo[i];
                }
                if (dPreItemInfo.ContainsKey(findIdx))
                {
                    idxB = dPreItemInfo[findIdx];
                }
                //exchange idxA idxB
                if (idxA != null)
                {
                    // When the target slot was empty, the source key is removed instead of being
                    // given a null value, so an empty slot stays absent from the map, just as in
                    // dItem.
                    dPreItemInfo[findIdx] = idxA;
                }
                else dPreItemInfo.Remove(findIdx);
                if (idxB != null)
                {
                    dPreItemInfo[i] = idxB;
                }
                else dPreItemInfo.Remove(i);

                l_ex.Add(i, findIdx);
            }
        }

        foreach (ushort key in l_ex.Keys)
        {
            // Each request asks for the item in the source slot to move to the target slot, the
            // same argument order PutOn uses. No reply handler is given.
            sendPack.ItemChangeSlot(l_ex[key], key, true, null);
        }
    }

    /// <summary>
    /// Returns the key in dItem whose value is the very object at lsItem[begin - 20], or
    /// UInt16.MaxValue when the index is past the list or no entry holds that object.
    /// </summary>
    public ushort find(List<itemInfo> lsItem, Dictionary<ushort, itemInfo> dItem, ushort begin)
    {
        // Converts a slot number to a list index. The ushort arithmetic wraps below 20, so begin 5
        // becomes 65521, which is beyond any realistic list, and the call returns MaxValue.
        begin -= 20;
        if (lsItem.Count > begin)
        {
            itemInfo pItem = lsItem[begin];
            // A linear scan that compares references, not values, so two distinct items with equal
            // fields can still be told apart. It costs one pass over the map per slot, which makes
            // CalcChange about 40 passes.
            foreach (KeyValuePair<ushort, itemInfo> p in dItem)
            {
                if (object.ReferenceEquals(pItem, p.Value))
                {
                    return p.Key;
                }
            }
        }
        // MaxValue is the "not found" value that CalcChange checks before it records a move.
        return UInt16.MaxValue;
    }


    /// <summary>
    /// Shows the formation panel for the team record that tType selects, fills one ObjInfo per
    /// position, and wires cb_Save to write the edited layout back into that same record.
    /// </summary>
    public void showTactical(UI_Tactical.TacticalType tType, bool tacticalLvUp = false)
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_Tactical>(uiDefine.UI_TYPE.UI_TACTICAL, delegate(_baseUi ui)
        {
            var pData = new UI_Tactical.Tactical_DATA();
            // Every pet the role owns is listed, whether or not it sits in the current formation.
            pData.l_AllPet = new List<petInfo>();
            if (Common.Singleton<GameData>.Instance._roleInfo.dPet.Count != 0)
            {
                foreach (KeyValuePair<uint, petInfo> pet in Common.Singleton<GameData>.Instance._roleInfo.dPet)
                {
                    pData.l_AllPet.Add(pet.Value);
                }
            }
            pData.ba = new UI_Tactical.BattleArray();
            pData.ba.tt = tType;

            pData.roleInfo = Common.Singleton<GameData>.Instance._roleInfo;

            // One level per entry in lsTactical, in the same order, converted from stored
            // experience by getTacticalLvByExp.
            pData.ba.l_AllTacticalLv = new List<byte>();
            for (int i = 0; i < Common.Singleton<GameData>.Instance._roleInfo.lsTactical.Count; ++i)
            {
                pData.ba.l_AllTacticalLv.Add(Common.Singleton<GameData>.Instance.getTacticalLvByExp(Common.Singleton<GameData>.Instance._roleInfo.lsTactical[i]));
            }
            /////////////////////////////////////////////1. set objInfo
            pData.ba.dic_objInfo = new Dictionary<int, UI_Tactical.ObjInfo>();
            // local and sportsAttack share singleTeamInfo, sportsDefend uses defTeamInfo and
            // online uses teamInfo. Any other value leaves dic_objInfo empty and the leader and
            // tactic at their defaults.
            switch (tType)
            {
                case UI_Tactical.TacticalType.local:
                case UI_Tactical.TacticalType.sportsAttack:
                    {
                        teamInfo _singleTeamInfo = Common.Singleton<GameData>.Instance._roleInfo.singleTeamInfo;
                        // Stores the team's tactic as a byte, and cb_Save casts it back with
                        // (TACTICAL). The leader id copied after it decides who cb_Save puts
                        // first.
                        pData.ba.tacticalId = (byte)_singleTeamInfo.tactical; //设置战术
                        pData.ba.LeaderId = _singleTeamInfo.teamId;           //设置队长
                        for (int i = 0; i < _singleTeamInfo.lsPlayerInfo.Count; ++i)
                        {
                            teamInfo.pInfo pInfo = _singleTeamInfo.lsPlayerInfo[i];
                            UI_Tactical.ObjInfo objInfo = new UI_Tactical.ObjInfo();
                            // An objId of 0 marks an empty position. Its ObjInfo is still added,
                            // with default fields, so the panel receives every position.
                            if (pInfo.objId != 0)
                            {
                                // Index 0 is taken as the player's own character. Its look comes
                                // from createPinfo rather than from the stored entry, and only
                                // this entry adds to fightVal.
                                if (i == 0)//主角
                                {
                                    playerInfo pData2 = Common.Singleton<GameData>.Instance._roleInfo.createPinfo();
                                    objInfo.id = pInfo.objId;
                                    objInfo.typeId = Common.Singleton<GameData>.Instance.JobToTypeId(pData2.job);
                                    objInfo.fashion = pData2.fashion;
                                    objInfo.name = pData2.name;
                                    objInfo.isPlayer = true;
                                    objInfo.roleSkin = pData2.weapon;
                                    objInfo.weaponEf = (byte)pData2.wLight;
                                    pData.ba.fightVal += pData2.fightVal;
                                }
                                else if (Common.Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(pInfo.objId))
                                {
                                    objInfo.id = pInfo.objId;
                                    petInfo pData2 = Common.Singleton<GameData>.Instance._roleInfo.dPet[pInfo.objId];
                                    objInfo.typeId = pData2.typeId;
                                    objInfo.isPlayer = false;
                                }
                            }
                            // Positions act as keys. Two entries with the same pos would make Add
                            // throw ArgumentException.
                            pData.ba.dic_objInfo.Add(pInfo.pos, objInfo);
                        }
                    }
                    break;
                case UI_Tactical.TacticalType.sportsDefend:
                    {
                        // Same construction as the attack branch, but read from the defensive team
                        // record.
                        teamInfo _defTeamInfo = Common.Singleton<GameData>.Instance._roleInfo.defTeamInfo;
                        pData.ba.tacticalId = (byte)_defTeamInfo.tactical; //设置战术
                        pData.ba.LeaderId = _defTeamInfo.teamId;           //设置队长
                        for (int i = 0; i < _defTeamInfo.lsPlayerInfo.Count; ++i)
                        {
                            teamInfo.pInfo pInfo = _defTeamInfo.lsPlayerInfo[i];
                            UI_Tactical.ObjInfo objInfo = new UI_Tactical.ObjInfo();
                            if (pInfo.objId != 0)
                            {
                                // As in the attack branch, a pet id missing from dPet leaves
                                // an empty ObjInfo for that position.
                                if (i == 0)//主角
                                {
                                    playerInfo pData2 = Common.Singleton<GameData>.Instance._roleInfo.createPinfo();
                                    objInfo.id = pInfo.objId;
                                    objInfo.fashion = pData2.fashion;
                                    objInfo.typeId = Common.Singleton<GameData>.Instance.JobToTypeId(pData2.job);
                                    objInfo.name = pData2.name;
                                    objInfo.isPlayer = true;
                                    objInfo.roleSkin = pData2.weapon;
                                    objInfo.weaponEf = (byte)pData2.wLight;
                                    pData.ba.fightVal += pData2.fightVal;
                                }
                                else if (Common.Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(pInfo.objId))
                                {
                                    objInfo.id = pInfo.objId;
                                    petInfo pData2 = Common.Singleton<GameData>.Instance._roleInfo.dPet[pInfo.objId];
                                    objInfo.typeId = pData2.typeId;
                                    objInfo.isPlayer = false;
                                }
                            }
                            pData.ba.dic_objInfo.Add(pInfo.pos, objInfo);
                        }
                    }
                    break;
                // Each online member yields two entries: the player at pos and that member's pet
                // at pos + 10. Example: pos 2 gives keys 2 and 12. All player details come from
                // the team entry itself, since members are other players.
                case UI_Tactical.TacticalType.online:
                    {
                        teamInfo _onlineTeamInfo = Common.Singleton<GameData>.Instance._roleInfo.teamInfo;
                        pData.ba.tacticalId = (byte)_onlineTeamInfo.tactical; //设置战术
                        pData.ba.LeaderId = _onlineTeamInfo.teamId;           //设置队长
                        for (int i = 0; i < _onlineTeamInfo.lsPlayerInfo.Count; ++i)
                        {
                            teamInfo.pInfo pInfo = _onlineTeamInfo.lsPlayerInfo[i];
                            UI_Tactical.ObjInfo playerObjInfo = new UI_Tactical.ObjInfo();
                            // isPlayer is set even for empty positions, so an empty online
                            // position reaches cb_Save as a player entry with id 0.
                            playerObjInfo.isPlayer = true;
                            UI_Tactical.ObjInfo petObjInfo = new UI_Tactical.ObjInfo();
                            if (pInfo.objId != 0)
                            {
                                playerObjInfo.id = pInfo.objId;
                                playerObjInfo.fashion = pInfo.fashionId;
                                playerObjInfo.typeId = Common.Singleton<GameData>.Instance.JobToTypeId(pInfo.job);
                                playerObjInfo.name = pInfo.name;
                                playerObjInfo.roleSkin = pInfo.weaponId;
                                playerObjInfo.weaponEf = (byte)pInfo.weaponLight;
                                playerObjInfo.isEmployer = pInfo.isEmployer;
                                playerObjInfo.job = pInfo.job;
                                playerObjInfo.vipLv = pInfo.vipLv;
                                playerObjInfo.vit = pInfo.vit;
                                playerObjInfo.onLine = pInfo.onLine;
                                playerObjInfo.offLineTime = pInfo.offLineTime;
                                playerObjInfo.lv = pInfo.lv;
                                playerObjInfo.headFashionId = pInfo.headFashionId;
                                playerObjInfo.fightVal = pInfo.fightVal;
                                playerObjInfo.mapid = pInfo.mapid;
                                pData.ba.fightVal += (int)pInfo.fightVal;
                                // The team's dPet is keyed by the owning member's id. A member
                                // without an entry keeps a default pet ObjInfo.
                                if (_onlineTeamInfo.dPet.ContainsKey(pInfo.objId))
                                {
                                    petInfo pData2 = _onlineTeamInfo.dPet[pInfo.objId];
                                    petObjInfo.id = pData2.id;
                                    petObjInfo.typeId = pData2.typeId;
                                    petObjInfo.isPlayer = false;
                                }
                            }

                            pData.ba.dic_objInfo.Add(pInfo.pos, playerObjInfo);
                            pData.ba.dic_objInfo.Add(pInfo.pos + 10, petObjInfo);
                        }

                    }
                    break;
            }

            /////////////////////////////////////////////2. set delegate
            pData.cb_Save = delegate(UI_Tactical.BattleArray ba)
            {
                Action<teamInfo> _nc = null;
                teamInfo tg = null;
                bool isOnline = false;
                switch (ba.tt)
                {
                    case UI_Tactical.TacticalType.local:
                    case UI_Tactical.TacticalType.sportsAttack:
                        _nc = delegate(teamInfo t)
                        {
                            sendPack.SaveSingleTeam(t);
                        };
                        tg = Common.Singleton<GameData>.Instance._roleInfo.singleTeamInfo;
                        break;
                    case UI_Tactical.TacticalType.sportsDefend:
                        // The defensive team has a sender that does nothing. Its record is still
                        // updated in memory, and the tactic command below still fires.
                        _nc = delegate(teamInfo t) { };
                        tg = Common.Singleton<GameData>.Instance._roleInfo.defTeamInfo;
                        break;
                    case UI_Tactical.TacticalType.online:
                        _nc = delegate(teamInfo t)
                        {
                            sendPack.SaveOnlineTeam(t);
                        };
                        isOnline = true;
                        tg = Common.Singleton<GameData>.Instance._roleInfo.teamInfo;
                        break;
                }
                // tg stays null when ba.tt matches no case, or when the selected team field is
                // null. Nothing is saved then.
                if (tg == null) return;
                else
                {
                    tg.tactical = (TACTICAL)ba.tacticalId;
                    // The GameData record itself is cleared and refilled, so the new order is
                    // visible to everything that reads it even before the server answers.
                    tg.lsPlayerInfo.Clear();
                    foreach (KeyValuePair<int, UI_Tactical.ObjInfo> p in ba.dic_objInfo)
                    {
                        // Keys are narrowed to byte. Online pet keys (pos + 10) never get here,
                        // because online pet entries are skipped below.
                        byte pos = (byte)p.Key;
                        UI_Tactical.ObjInfo objInfo = p.Value;
                        if (objInfo.isPlayer)
                        {
                            // The leader is inserted at index 0, which showTactical later treats
                            // as the own character. When LeaderId is 0, every player goes to the
                            // front, so the last one enumerated ends up first. Example: players A
                            // and B enumerated in that order give [B, A].
                            if (objInfo.id == ba.LeaderId || ba.LeaderId == 0)
                            {
                                // The fourth argument is !isPlayer, which is false here and true
                                // for the pet entries added below.
                                tg.lsPlayerInfo.Insert(0, new teamInfo.pInfo(objInfo.id, pos,
                                    objInfo.isEmployer, !objInfo.isPlayer, objInfo.vipLv, objInfo.vit,
                                    objInfo.onLine, objInfo.offLineTime, objInfo.bossCount,
                                    objInfo.job, objInfo.lv, (WEAPON_LIGHT)objInfo.weaponEf,
                                    objInfo.roleSkin, objInfo.headFashionId, objInfo.fashion, objInfo.fightVal, objInfo.mapid, objInfo.name));
                            }
                            else
                            {
                                tg.lsPlayerInfo.Add(new teamInfo.pInfo(objInfo.id, pos,
                                    objInfo.isEmployer, !objInfo.isPlayer, objInfo.vipLv, objInfo.vit,
                                    objInfo.onLine, objInfo.offLineTime, objInfo.bossCount,
                                    objInfo.job, objInfo.lv, (WEAPON_LIGHT)objInfo.weaponEf,
                                    objInfo.roleSkin, objInfo.headFashionId, objInfo.fashion, objInfo.fightVal, objInfo.mapid, objInfo.name));
                            }


                        }
                        else
                        {
                            // Online saves keep only players. The pet entries built at pos + 10
                            // are dropped.
                            if (isOnline) continue;

                            // Pet entries keep only id, position and flags. Every player-only
                            // field is zeroed or left empty.
                            tg.lsPlayerInfo.Add(new teamInfo.pInfo(objInfo.id, pos,
                                    objInfo.isEmployer, !objInfo.isPlayer, 0, 0,
                                    false, 0, 0,
                                    JOB.JOB_NONE, 0, WEAPON_LIGHT.LIGHT_NONE,
                                    0, 0, 0, 0, 0, null));

                        }
                    }

                    if (_nc != null)
                    {
                        _nc(tg);
                        // The tactic command is sent after the team save, and only for a non-zero
                        // tactic.
                        if ((byte)(tg.tactical) != 0)
                        {
                            Common.Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.fc_saveTactical);
                        }
                    }
                }
            };
            pData.cb_changeFightPet = delegate(uint id, PETSTATE state)
            {
                sendPack.setFightPet(id, state);
            };
            pData.cb_CloseUI = delegate()
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_TACTICAL);
                _uiMain.hideClickEf();
            };
            // Opens the tactic info panel on top, with the current role info.
            pData.cb_TacInfo = delegate()
            {
                Common.Singleton<uiMgr>.Instance.showUi<UI_TacticalInfo_Panel>(uiDefine.UI_TYPE.UI_TACTICALINFO, delegate(_baseUi tacInfoui)
                {
                    var tacInfo=new UI_TacticalInfo_Panel.TACTICALINFO_DATA();
                    tacInfo.selfInfo=Common.Singleton<GameData>.Instance._roleInfo;
                    tacInfoui.initData(tacInfo);
                });
            };
            // Forwarded unchanged from the caller. cb_ClickTactical on the main screen also gets
            // this method as its handler.
            pData.tacticalLvUp = tacticalLvUp;
            ui.initData(pData);
        });
    }


    //------------------------------------------------------------- 邮件 -------------------------------------------------------------
    public void showEmail()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_Email_Panel>(uiDefine.UI_TYPE.UI_EMAIL, delegate(_baseUi ui)
        {
            var pEmailinfo = new UI_Email_Panel.Emailinfo();

            // The panel gets a new list filled at open time. Mail added to dMail afterwards does
            // not appear in this list.
            pEmailinfo.emailList = new List<emailInfo>();
            foreach (emailInfo pData in Common.Singleton<GameData>.Instance._roleInfo.dMail.Values)
            {
                pEmailinfo.emailList.Add(pData);
            }
            pEmailinfo.cb_read = delegate(uint id)
            {
                sendPack.ReadMail(id);
            };
            pEmailinfo.cb_get = delegate(uint id)
            {
                sendPack.TakeMailAttachment(id);
            };
            pEmailinfo.cb_delete = delegate(uint id)
            {
                sendPack.DelMail(id);
            };
            // Deletes by sending one DelMail request per id, in list order.
            pEmailinfo.cb_deleteReaded = delegate(List<uint> l_id)
            {
                l_id.ForEach(delegate(uint id)
                {
                    sendPack.DelMail(id);
                });
            };
            // The id the panel passes in is used by showSendEmail as the receiver's player id.
            pEmailinfo.cb_return = delegate(uint id)
            {
                showSendEmail(id);
            };
            pEmailinfo.cb_close = delegate()
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_EMAIL);
                _uiMain.hideClickEf();
            };
            ui.initData(pEmailinfo);
        });
    }

    /// <summary>
    /// Opens the compose panel. initData waits for the GetPlayerInfo reply, so the panel has no
    /// data until the receiver's id and name arrive.
    /// </summary>
    public void showSendEmail(uint id)
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_SendMail_Panel>(uiDefine.UI_TYPE.UI_SENDMAIL, delegate(_baseUi ui)
        {
            sendPack.GetPlayerInfo(id, delegate(playerInfo pInfo)
            {
                var pData = new UI_SendMail_Panel.SendMailStruct();
                pData.receiverId = pInfo.id;
                pData.receiverName = pInfo.name;
                pData.cb_sendMail = delegate(uint recvId, string content, ushort slot, ushort num)
                {
                    sendPack.sendMail(recvId, content, slot, num, true);
                };
                pData.OpenPack = delegate()
                {
                    // Opens the mail bag beside the compose panel at (370, 0), with no extra close
                    // action.
                    showPbBag(PUBLIC_BAG_TYPE.BAG_TYPE_MAIL, ui, new Vector3(370, 0), null);
                };
                ui.initData(pData);
            }
            );
        });
    }

    //------------------------------------------------------------- 签到 -------------------------------------------------------------
    public void showSignIn()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_SignIn_Panel>(uiDefine.UI_TYPE.UI_SIGNIN, delegate(_baseUi ui)
        {
            var pData = new UI_SignIn_Panel.SignIn_DATA();
            signinData pSignData = Common.Singleton<GameData>.Instance._roleInfo.signinInfo;
            // acceptTime is the time the next sign-in becomes possible. The main screen's sign
            // button compares it with the current timestamp before opening this panel.
            pData.nextTime = pSignData.acceptTime;
            pData.day = pSignData.index;
            pData.rewardList = pSignData.lsItemInfo;
            pData.cb_SignIn = delegate()
            {
                sendPack.Signin(true);
            };
            pData.cb_Close = delegate()
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SIGNIN);
                _uiMain.hideClickEf();
            };
            ui.initData(pData);
        });
    }

    //------------------------------------------------------------- 玩家信息 -------------------------------------------------------------

    public void showPlayerInfo(uint id)
    {
        // Shows another player's profile. The data object is filled at once, but initData is
        // called only when the GetPlayerInfo reply arrives.
        Common.Singleton<uiMgr>.Instance.showUi<UI_PlayerInfo_Panel>(uiDefine.UI_TYPE.UI_PLAYERINFO, delegate(_baseUi _ui)
        {
            UI_PlayerInfo_Panel.playerData data = new UI_PlayerInfo_Panel.playerData();

            // Friend status is read when the panel opens and is not updated afterwards.
            if (Common.Singleton<GameData>.Instance._roleInfo.dFriend.ContainsKey(id))
            {
                data.isFriend = true;
            }

            // dFriend is checked again on click, so a friendship made after opening is still
            // caught. The request uses the id the panel was opened for.
            data.AddFriend = delegate(uint _id)
            {
                if (Common.Singleton<GameData>.Instance._roleInfo.dFriend.ContainsKey(id))
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("已经是你的好友了");
                }
                else
                {
                    sendPack.queryAddFriend(id);
                }
            };

            // Closes the profile before asking for the deletion, so the panel never shows the old
            // friend state.
            data.DelFriend = delegate(uint _id)
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PLAYERINFO);
                sendPack.deleteFriend(id);
            };

            // Closes the profile and friend panels, clears the main screen click effect, and opens
            // the big chat set to a private chat with this player.
            data.sl = delegate(uint _id)
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PLAYERINFO);
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_FRIEND);
                _uiMain.hideClickEf();
                //------------------------打开聊天界面
                Common.Singleton<uiMgr>.Instance.showUi<UI_Chat_Big>(uiDefine.UI_TYPE.UI_CHAT_BIG, delegate(_baseUi _bigChat)
                {
                    UI_Chat_Big _ui1 = (UI_Chat_Big)_bigChat;
                    UI_Chat_Big.ChatData dataChat = new UI_Chat_Big.ChatData();
                    // Private chat needs a non-zero recipient, team chat needs a team (teamId not
                    // 0), and system chat is ignored without a message. Everything else is sent
                    // without waiting for a reply.
                    dataChat.cb_sendChat = delegate(byte t, string s, uint i)
                    {
                        CHAT_TYPE ct = (CHAT_TYPE)t;
                        if (ct == CHAT_TYPE.CHAT_PRIVATE && i == 0)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("请选择聊天对象!");
                        }
                        else if (ct == CHAT_TYPE.CHAT_TEAM && Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("你当前没有队伍!");
                        }
                        else if (ct == CHAT_TYPE.CHAT_SYSTEM)
                        {
                            return;
                        }
                        else
                        {

                            sendPack.SendChat(ct, s, i, wait: false);
                        }
                    };
                    // Voice messages follow the same checks as text messages.
                    dataChat.cb_sendSoundChat = delegate(byte t, float[] s, uint i)
                    {
                        CHAT_TYPE ct = (CHAT_TYPE)t;
                        if (ct == CHAT_TYPE.CHAT_PRIVATE && i == 0)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("请选择聊天对象!");
                        }
                        else if (ct == CHAT_TYPE.CHAT_TEAM && Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("你当前没有队伍!");
                        }
                        else if (ct == CHAT_TYPE.CHAT_SYSTEM)
                        {
                            return;
                        }
                        else
                        {

                            sendPack.SendChatVoice(ct, s, i, wait: false);
                        }


                    };
                    // A click on a chat head opens that player's profile through the singleton,
                    // which loops back into this method.
                    dataChat.cb_headClick = delegate(uint playerId)
                    {
                        Common.Singleton<uiMainControl>.Instance.showPlayerInfo(playerId);
                    };
                    // Closing the big chat swaps in the small chat. A click on its background
                    // closes it and reopens the big chat, passing an empty show callback.
                    dataChat.cb_CloseBigChat = delegate()
                    {
                        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_CHAT_BIG);
                        Common.Singleton<uiMgr>.Instance.showUi<UI_Chat_Small>(uiDefine.UI_TYPE.UI_CHAT_SMALL, delegate(_baseUi sChat)
                        {
                            UI_Chat_Small.ChatData dataSmallChat = new UI_Chat_Small.ChatData();
                            dataSmallChat.cb_smallBgClick = delegate()
                            {
                                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_CHAT_SMALL);
                                Common.Singleton<uiMgr>.Instance.showUi<UI_Chat_Big>(uiDefine.UI_TYPE.UI_CHAT_BIG, delegate(_baseUi p)
                                {
                                });
                            };
                        });

                    };
                    _ui1.initData(dataChat);
                    // The name comes from _dPlayerInfo, and the indexer throws
                    // KeyNotFoundException if the player is not cached there.
                    _ui1.PrivatrChat(Common.Singleton<GameData>.Instance._dPlayerInfo[_id].name, _id);


                    _ui1.initData(dataChat);
                });
            };

            // Closes the profile and opens a mail to this player.
            data.yj = delegate(uint _id)
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PLAYERINFO);
                showSendEmail(id);
            };

            // data.p is filled only by the reply, so initData always gets a data object that has p
            // set.
            sendPack.GetPlayerInfo(id, delegate(playerInfo pinfo)
            {
                data.p = pinfo;
                _ui.initData(data);
            });

        });
    }
    //------------------------------------------------------------- 组队倒计时 -------------------------------------------------------------

    public void showTeamWait(Action cb = null)
    {
        // Shows the gate-fight waiting room for the current team and runs cb after the panel is
        // filled.
        Common.Singleton<uiMgr>.Instance.showUi<UI_TeamWait_Panel>(uiDefine.UI_TYPE.UI_TEAMWAIT, delegate(_baseUi ui)
        {
            var data = new UI_TeamWait_Panel.TeamWait_DATA();
            // The team id equals the leader's player id, so the player is captain when they match.
            // showTeam uses the same test.
            data.isCaptain = Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == Common.Singleton<GameData>.Instance._roleInfo.playerid;
            data.selfId = Common.Singleton<GameData>.Instance._roleInfo.playerid;
            data.members = new List<UI_TeamWait_Panel.MemberInfos>();
            foreach (teamInfo.pInfo pInfo in Common.Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo)
            {
                // Empty team positions (objId 0) are left out of the member list.
                if (pInfo.objId == 0) continue;
                UI_TeamWait_Panel.MemberInfos member = new UI_TeamWait_Panel.MemberInfos();
                member.id = pInfo.objId;
                member.name = pInfo.name;
                member.typeId = Common.Singleton<GameData>.Instance.JobToTypeId(pInfo.job);
                member.isEmployer = pInfo.isEmployer;
                data.members.Add(member);
            }
            data.cb_Start = delegate()
            {
                sendPack.StartGateFight(true);
            };
            data.cb_Exit = delegate()
            {
                sendPack.ExitGateFight(true);
            };
            data.cb_getReadyMembers = delegate()
            {
                sendPack.GetRoomInfo(true);
            };
            ui.initData(data);
            // cb runs only after initData, so the caller can rely on the panel being filled.
            if (cb != null)
            {
                cb();
            }
        });
    }
    //------------------------------------------------------------- 好友 -------------------------------------------------------------
    public void showFriend()
    {
        // Shows the friend list and asks the server for each friend's online state as the list is
        // built.
        Common.Singleton<uiMgr>.Instance.showUi<UI_Friend_Panel>(uiDefine.UI_TYPE.UI_FRIEND, delegate(_baseUi ui)
        {
            var pData = new UI_Friend_Panel.FriendStruct();
            pData.myFriendsList = new List<playerInfo>();
            foreach (KeyValuePair<uint, playerInfo> p in Common.Singleton<GameData>.Instance._roleInfo.dFriend)
            {
                sendPack.GetPlayerOnLineState(p.Key);
                // Each friend must also be in _dPlayerInfo. The indexer throws
                // KeyNotFoundException otherwise, and the panel is not initialized.
                pData.myFriendsList.Add(Common.Singleton<GameData>.Instance._dPlayerInfo[p.Key]);
            }
            pData.cb_agree = delegate(uint id)
            {
                sendPack.acceptAddFriend(id);
            };

            pData.cb_addFriend = delegate(uint id)
            {
                sendPack.queryAddFriend(id);
            };

            pData.cb_search = delegate(uint id)
            {
                sendPack.GetPlayerInfo(id, delegate(playerInfo info)
                {
                    // A reply with JOB_NONE is treated as "no such player" and shows a message box
                    // with the id instead of opening a profile.
                    if (info.job != JOB.JOB_NONE)
                    {
                        showPlayerInfo(info.id);
                    }
                    else
                    {
                        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("ID:" + info.id + "不存在");
                    }
                }, true);
            };
            pData.CloseUIFunc = delegate()
            {
                _uiMain.hideClickEf();
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_FRIEND);
            };
            ui.initData(pData);
        });
    }

    //------------------------------------------------------------- 普通物品背包 -------------------------------------------------------------
    public void showPbBag(PUBLIC_BAG_TYPE bt, _baseUi bUi, Vector3 pos, Action cbClose)
    {
        // Shows the pop-up bag of type bt at pos. The close callback closes the bag first and then
        // runs the caller's cbClose, if any.
        Common.Singleton<uiMgr>.Instance.showUi<UI_PopBP_Panel>(uiDefine.UI_TYPE.UI_POPBP, delegate(_baseUi uib)
        {
            UI_PopBP_Panel.PopBpStruct data = new UI_PopBP_Panel.PopBpStruct();
            data.bgType = bt;
            data.pos = pos;
            data.cbClose = delegate()
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPBP);
                if (cbClose != null) cbClose();
            };
            uib.initData(data);
        });
    }

    //------------------------------------------------------------- 主界面 -------------------------------------------------------------
    public void showUiMain(Action cb, cityScene scene = null, int chapterId = 0, Action<chapterProgress, UI_Main> cbChapterInfo = null)
    {
        // The role's attributes are reset before the main screen opens, so values shown from them
        // start fresh.
        Common.Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();
        Common.Singleton<uiMgr>.Instance.showUi<UI_Main>(uiDefine.UI_TYPE.UI_MAIN, delegate(_baseUi _ui)
        {
            UI_Main main_ui = (UI_Main)_ui;
            main_ui.scene = scene;
            var pData = new UI_Main.Main_DATA();
            // The remaining VIP time in seconds is turned into whole days by integer division.
            // Example: 200000 s gives 55 hours and then 2 days.
            int leftDay = (int)((long)(Common.Singleton<GameData>.Instance._account.vipEndTime - Common.COM.getTimeStamp()) / 3600 / 24);
            // Counts not divisible by 10 go up by one, so 2 becomes 3 and 11 becomes 12, while 0,
            // 10 and 20 stay as they are.
            leftDay = leftDay % 10 == 0 ? leftDay : leftDay + 1;
            // An expired VIP gives a negative count, which is clamped to 0. Example: -3 goes to -2
            // above and then to 0 here.
            if (leftDay < 1) leftDay = 0;
            pData.VipDays = leftDay;
            pData.haveTeam = Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0 ? false : true;
            pData.chapterId = chapterId;
            pData.StrengthReTime = Common.Singleton<GameData>.Instance._roleInfo.fatigueUpdateTime;
            pData.allPets = Common.Singleton<GameData>.Instance._roleInfo.dPet;
            pData.dic_mainTask = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.dicIdTask;
            pData.cb_ClickInfo = cbChapterInfo;
            pData.cb_BuyDiaDiamond = delegate()
            {
                showBuyDiamond();
            };
            pData.cb_BuyGold = delegate()
            {
                showBuyCoins();
            };
            pData.cb_BuyStrength = delegate()
            {
                showBuyVit();
            };

            // _uiMain is recorded before initData, so close callbacks on panels opened from here
            // find it set.
            setUiMain(main_ui);
            pData.cb_ClickHero = delegate()
            {
                showHero(1);
            };
            pData.cb_ClickEmail = showEmail;
            pData.cb_ClickTactical = showTactical;
            pData.cb_ClickPet = showPet;
            pData.cb_ClickSign = delegate()
            {
                // Once the next sign-in time has come, the sign-in data is fetched again and
                // passed to fn_0x31_0x0F before the panel opens. Otherwise the cached data is
                // shown at once.
                if (Common.COM.getTimeStamp() >= Common.Singleton<GameData>.Instance._roleInfo.signinInfo.acceptTime)
                {
                    sendPack.GetSigninInfo(true, delegate(uint s, ParsePack p, deal_recv d)
                    {
                        d.fn_0x31_0x0F(p, s);
                        showSignIn();
                    });
                }
                else
                {
                    showSignIn();
                }
            };
            pData.cb_ClickTeam = showTeam;
            pData.cb_ClickActive = showActive;
            pData.cb_ClickFriend = showFriend;
            pData.cb_ClickTask = showDayTask;
            main_ui.initData(pData);
            // Red points are set up after the main panel has its data, and the caller's cb runs
            // last.
            Common.Singleton<RedPoint>.Instance.InitRedPoint();
            if (cb != null)
            {
                cb();
            }
        });
    }
    //------------------------------------------------------------- 竞技场 -------------------------------------------------------------
    public void showFightSport()
    {
        // Shows the arena panel but fills it only after the rank reply has been handled by
        // fn_0x31_0x14, so the sports values read below are the updated ones.
        Common.Singleton<uiMgr>.Instance.showUi<UI_FightSport_Panel>(uiDefine.UI_TYPE.UI_FIGHTSPORT, delegate(_baseUi ui)
        {
            sendPack.GetSprotsRank(true, delegate(uint s, ParsePack p, deal_recv d)
            {
                d.fn_0x31_0x14(p, s);
                var pData = new UI_FightSport_Panel.FightSport_DATA();
                RoleInfo roleInfo=Common.Singleton<GameData>.Instance._roleInfo;
                pData.selfName = roleInfo.name;
                pData.selfJob = roleInfo.job;
                pData.selfLevel = roleInfo.lv;
                pData.selfId = roleInfo.playerid;
                // The item in slot 1 supplies the skin and weapon light, but only when it is
                // equipment. Otherwise the skin is "0" and the light is LIGHT_NONE.
                itemInfo pItemInfo = Common.Singleton<GameData>.Instance._roleInfo.getItemBySlot(1);
                equipInfo eInfo = null;
                if (pItemInfo != null && pItemInfo.isEquip)
                {
                    eInfo = (equipInfo)pItemInfo;
                }

                pData.selfSkin = eInfo != null ? eInfo.itemCount.typeId.ToString() : "0";
                pData.selfWeaponEf = (byte)(eInfo != null ? eInfo.getWeaponLight() : WEAPON_LIGHT.LIGHT_NONE);
                pData.selfFightVal = roleInfo.pAttr.fightVal;
                // Guards against dividing by zero when no matches have been played. Example: 3
                // wins and 1 loss give 3 / 4 = 0.75.
                if (roleInfo.sports.win == 0 && roleInfo.sports.loss == 0)
                {
                    pData.winRate = 0;
                }
                else
                {
                    pData.winRate = (float)roleInfo.sports.win / (float)(roleInfo.sports.win + roleInfo.sports.loss);
                }
                pData.curScores = roleInfo.sports.curScore;
                pData.bestScores = roleInfo.sports.maxScore;
                pData.coin = roleInfo.sports.num;
                pData.cb_Match = delegate()
                {
                    sendPack.IntoPvp(true);
                };
                pData.cb_MatchOther = delegate()
                {
                    sendPack.SportsFight(wait: false);
                };
                pData.cb_CancelMatch = delegate()
                {
                    sendPack.CancelPvp(true);
                };
                pData.cb_Close = delegate()
                {
                    Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_FIGHTSPORT);
                };
                ui.initData(pData);
            });
        });


    }

    /// <summary>
    /// Shows the team panel. isLeader uses the rule that the team id is the leader's player id.
    /// </summary>
    public void showTeam()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_CreateTeam_Panel>(uiDefine.UI_TYPE.UI_CREATETEAM, delegate(_baseUi _p)
        {
            UI_CreateTeam_Panel.TeamInfo data = new UI_CreateTeam_Panel.TeamInfo();
            data.selfId = Common.Singleton<GameData>.Instance._roleInfo.playerid;
            data.isLeader = Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == data.selfId ? true : false;
            data.teamInfo = Common.Singleton<GameData>.Instance._roleInfo.teamInfo;
            data.cb_getTeamIteminfoList = delegate(byte page, byte onLine)
            {
                sendPack.GetTeamList(page, onLine);
            };
            // Looks up a member's pet in the team's dPet and passes null to the panel's callback
            // when the member has none.
            data.cb_getPetinfo = delegate(uint id, Action<petInfo> _cb)
            {
                if (Common.Singleton<GameData>.Instance._roleInfo.teamInfo.dPet.ContainsKey(id))
                {
                    _cb(Common.Singleton<GameData>.Instance._roleInfo.teamInfo.dPet[id]);
                }
                else
                {
                    _cb(null);
                }
            };
            // The panel's callback gets the bool that fn_0x35_0x26 returns for the create reply.
            data.cb_createTeam = delegate(string des, Action<bool> _cb)
            {
                sendPack.CreateTeam(des, true, delegate(uint s, ParsePack p, deal_recv d)
                {
                    _cb(d.fn_0x35_0x26(p, s));
                });
            };
            data.cb_agreeJionTeam = delegate(uint playId)
            {
                sendPack.AcceptJoinTeam(playId);
            };
            data.cb_applyJionTeam = delegate(uint playId)
            {
                sendPack.RequestJoinTeam(playId);
            };
            // Clears all join requests by sending one refusal per player id.
            data.cb_clearAllApply = delegate(List<uint> list)
            {
                list.ForEach(delegate(uint id)
                {
                    sendPack.RefuseJoinTeam(id);
                });
            };
            data.cb_buzhen = delegate()
            {
                showTactical(UI_Tactical.TacticalType.online);
            };
            data.cb_GetTeamVit = delegate()
            {
                sendPack.GetTeamVit();
            };
            data.cb_buyEmployerVit = delegate(uint employId)
            {
                sendPack.buyEmployerVit(employId);
            };
            // Leaving and kicking send the same request. Leaving passes the player's own id, and
            // kicking passes the target's id.
            data.cb_leaveTeam = delegate()
            {
                sendPack.ExitTeam(Common.Singleton<GameData>.Instance._roleInfo.playerid);
            };
            data.cb_tickplayer = delegate(uint playerid)
            {
                sendPack.ExitTeam(playerid);
            };
            // This close hides the main screen's team circle rather than the click effect the
            // other panels clear.
            data.CloseUI = delegate()
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_CREATETEAM);
                _uiMain.hideTeamCircle();
            };

            data.cb_requestApplyList = delegate()
            {
                sendPack.GetTeamRequest();
            };

            data.cb_requestEmploy = delegate(JOB job)
            {
                sendPack.GetEmployList(job);
            };

            data.cb_employTheOne = delegate(uint playerId)
            {
                sendPack.employPlayer(playerId);
            };
            _p.initData(data);
        });
    }
    //------------------------------------------------------------- 活动 -------------------------------------------------------------

    public void showActive()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_Activity_Panel>(uiDefine.UI_TYPE.UI_ACTIVITY, delegate(_baseUi ui)
        {
            // The activity panel gets no data object.
            ui.initData(null);
        });
    }

    //------------------------------------------------------------- 试炼塔 -------------------------------------------------------------
    public void initTrial()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_Trial_Panel>(uiDefine.UI_TYPE.UI_TRIAL, delegate(_baseUi ui)
        {
            var pData = new UI_Trial_Panel.trial_DATA();
            // The boss info request goes out before initData. Its reply is not handled here.
            sendPack.GetTrialBoss(true);
            pData.startFight = delegate(byte idx)
            {
                // Trial fights always send the single-player team layout saved by showTactical's
                // local and sportsAttack modes.
                sendPack.TrialFight(idx, Common.Singleton<GameData>.Instance._roleInfo.singleTeamInfo);
            };

            ui.initData(pData);
        });
    }

    //------------------------------------------------------------- 怪物塔 -------------------------------------------------------------

    public void InitMonsterTower()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_MonsterTower_Panel>(uiDefine.UI_TYPE.UI_MONSTERTOWER, delegate(_baseUi ui)
        {
            var pData = new UI_MonsterTower_Panel.MonsterTowerData();
            pData.cb_fight = delegate()
            {
                // Tower fights also use singleTeamInfo.
                sendPack.TowerFight(Common.Singleton<GameData>.Instance._roleInfo.singleTeamInfo);
            };
            pData.cb_reset = delegate()
            {
                sendPack.ResetTowerFightCnt(true);
            };
            pData.cb_getTowerInfo = delegate()
            {
                sendPack.GetTowerInfo(true);
            };
            ui.initData(pData);
        });
    }

    public void showPet()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_Pet_Panel>(uiDefine.UI_TYPE.UI_PET, delegate(_baseUi ui)
        {
            var pData = new UI_Pet_Panel.PetStruct();
            // The panel gets the role's own pet dictionary, not a copy, so changes made to it
            // elsewhere show up in the panel.
            pData.petInfoDic = Common.Singleton<GameData>.Instance._roleInfo.dPet;
            pData.selfRoleInfo = Common.Singleton<GameData>.Instance._roleInfo;
            pData.cb_unlockSkill = delegate(uint id, byte slot)
            {
                sendPack.UnlockPetSkill(id, slot);
            };
            pData.cb_petLearnSkill = delegate(uint petId, byte slot, ushort bookId)
            {
                sendPack.UsePetBook(petId, slot, bookId);
            };

            pData.cb_petForgetSkill = delegate(uint id, byte slot)
            {
                sendPack.ForgetPetSkill(id, slot);
            };
            pData.cb_petUpStar = delegate(uint id)
            {
                sendPack.PetUpStar(id);
            };
            pData.cb_petuseItem = delegate(uint petId, ushort itemId, ushort num)
            {
                // The count is narrowed to short, so values above 32767 wrap to negative numbers.
                // Example: 40000 becomes -25536.
                sendPack.UsePetItem(petId, itemId, (short)num);
            };
            pData.cb_closeUI = delegate()
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PET);
                _uiMain.hideClickEf();
            };
            ui.initData(pData);
        });
    }

    /// <summary>
    /// Shows the small chat and runs cb after its initData. A click on its background replaces it
    /// with a big chat that gets full send callbacks.
    /// </summary>
    public void showChat(Action cb = null)
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_Chat_Small>(uiDefine.UI_TYPE.UI_CHAT_SMALL, delegate(_baseUi ui)
        {
            var pData = new UI_Chat_Small.ChatData();
            pData.cb_smallBgClick = delegate()
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_CHAT_SMALL);
                Common.Singleton<uiMgr>.Instance.showUi<UI_Chat_Big>(uiDefine.UI_TYPE.UI_CHAT_BIG, delegate(_baseUi bigChat)
                {
                    UI_Chat_Big.ChatData dataBigChat = new UI_Chat_Big.ChatData();
                    // Applies the same recipient, team and system checks as the chat opened from
                    // the player profile.
                    dataBigChat.cb_sendChat = delegate(byte t, string s, uint i)
                    {
                        CHAT_TYPE ct = (CHAT_TYPE)t;
                        if (ct == CHAT_TYPE.CHAT_PRIVATE && i == 0)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("请选择聊天对象!");
                        }
                        else if (ct == CHAT_TYPE.CHAT_TEAM && Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("你当前没有队伍!");
                        }
                        else if (ct == CHAT_TYPE.CHAT_SYSTEM)
                        {
                            return;
                        }
                        else
                        {

                            sendPack.SendChat(ct, s, i, wait: false);
                        }

                    };
                    dataBigChat.cb_sendSoundChat = delegate(byte t, float[] s, uint i)
                    {
                        CHAT_TYPE ct = (CHAT_TYPE)t;
                        if (ct == CHAT_TYPE.CHAT_PRIVATE && i == 0)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("请选择聊天对象!");
                        }
                        else if (ct == CHAT_TYPE.CHAT_TEAM && Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0)
                        {
                            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("你当前没有队伍!");
                        }
                        else if (ct == CHAT_TYPE.CHAT_SYSTEM)
                        {
                            return;
                        }
                        else
                        {

                            sendPack.SendChatVoice(ct, s, i, wait: false);
                        }

                    };
                    dataBigChat.cb_headClick = delegate(uint id)
                    {
                        Common.Singleton<uiMainControl>.Instance.showPlayerInfo(id);
                    };
                    // Closing the big chat reopens the small chat with an empty show callback, so
                    // that small chat gets no initData call from here.
                    dataBigChat.cb_CloseBigChat = delegate()
                    {
                        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_CHAT_BIG);
                        Common.Singleton<uiMgr>.Instance.showUi<UI_Chat_Small>(uiDefine.UI_TYPE.UI_CHAT_SMALL, delegate(_baseUi sChat)
                        {
                        });
                    };
                    bigChat.initData(dataBigChat);
                });
            };
            ui.initData(pData);
            if (cb != null)
            {
                cb();
            }
        });
    }
    //------------------------------------------------------------- 每日任务 -------------------------------------------------------------
    public void showDayTask()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_Task_Panel>(uiDefine.UI_TYPE.UI_TASK, delegate(_baseUi ui)
        {
            var pData = new UI_Task_Panel.TaskStruct();
            // Both values come straight from the role's task state, without copies.
            pData.lsDayTask = Common.Singleton<GameData>.Instance._roleInfo.dayTask.lsDayTask;
            pData.dicTask = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.dicIdTask;
            pData.cb_getReward = delegate(ushort id)
            {
                sendPack.GetDayTaskReward(id);
            };
            pData.cb_closeUi = delegate()
            {
                _uiMain.hideClickEf();
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_TASK);
            };
            ui.initData(pData);
        });
    }
    //------------------------------------------------------------- 拍卖行 -------------------------------------------------------------
    private void showBuyCoins()
    {
        // The coin exchange panel is registered under UI_AUCTION. Every action maps one-to-one to
        // a request, and orders are keyed by their ratio.
        Common.Singleton<uiMgr>.Instance.showUi<UI_BuyCoin_Panel>(uiDefine.UI_TYPE.UI_AUCTION, delegate(_baseUi ui)
        {
            UI_BuyCoin_Panel.BUYCOINS_DATA data = new UI_BuyCoin_Panel.BUYCOINS_DATA();
            data.sell = delegate(int ratio, ushort count)
            {
                sendPack.sellCoins(ratio, count);
            };
            data.getAllOrders = delegate()
            {
                sendPack.GetCoinOrders();
            };
            data.getSelfOrders = delegate()
            {
                sendPack.GetSelfCoinOrders();
            };
            data.getBack = delegate(int ratio)
            {
                sendPack.getBackCoinOrder(ratio);
            };
            data.buy = delegate(int ratio, ushort count)
            {
                sendPack.BuyCoins(ratio, count, true);
            };
            ui.initData(data);
        });
    }

    //------------------------------------------------------------- 月卡 -------------------------------------------------------------
    private void showBuyDiamond()
    {
        // The diamond panel opens only inside checkNetIsOk's callback. The current VIP experience
        // and end time are read at that point.
        Common.DDOLSingleton<socket>.Instance.checkNetIsOk(delegate()
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_BuyDiamond_panel>(uiDefine.UI_TYPE.UI_BUYDIAMOND, delegate(_baseUi ui)
            {
                UI_BuyDiamond_panel.BuyDiamond data = new UI_BuyDiamond_panel.BuyDiamond();
                data.curVipExp = Common.Singleton<GameData>.Instance._account.vipExp;
                data.curTime = Common.Singleton<GameData>.Instance._account.vipEndTime;
                data.showVIPInfo = delegate()
                {
                    showVipInfo();
                };
                data.buy = delegate()
                {
                };
                ui.initData(data);
            });
        });
    }

    private void showVipInfo()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_VipInfo_Panel>(uiDefine.UI_TYPE.UI_VIPINFO, delegate(_baseUi ui)
        {
            ui.initData(null);
        });
    }

    //购买体力
    private void showBuyVit()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_BuyVit_Panel>(uiDefine.UI_TYPE.UI_BUYVIT, delegate(_baseUi ui)
        {
            UI_BuyVit_Panel.BuyVitStruct data = new UI_BuyVit_Panel.BuyVitStruct();
            data.Buy = delegate()
            {
                // The remaining buy count is checked on the client, and a message box is shown
                // instead of sending the request when it is 0 or less.
                if (Common.Singleton<GameData>.Instance._roleInfo.strengthCanBuyCnt > 0)
                {
                    sendPack.BuyStrengh();
                }
                else
                {
                    Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("购买次数不足");
                }
            };
            ui.initData(data);
        });
    }

    //------------------------------------------------------------- 打开镖车 -------------------------------------------------------------
    public void initChargeDart()
    {
        // The escort info is fetched and handled by fn_0x31_0x2F before the level check, so the
        // request is sent even for roles below level 10.
        sendPack.GetEscortInfo(true, delegate(uint s, ParsePack p, deal_recv d)
        {
            d.fn_0x31_0x2F(p, s);
            if (Common.Singleton<GameData>.Instance._roleInfo.lv >= 10)
            {
                Common.Singleton<uiMgr>.Instance.showUi<UI_ChargeDart_Panel>(uiDefine.UI_TYPE.UI_CHARGEDART, delegate(_baseUi ui)
                {
                    ui.initData(null);
                });
            }
            else
            {
                Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您未满10级");
            }
        });
    }

    //------------------------------------------------------------- 打开PVE-3v3 -------------------------------------------------------------

    public void initFightBoss()
    {
        // The world boss info reply is handled by fn_0x31_0x26 before the boss panel opens, and
        // the panel gets no data object.
        sendPack.GetWorldBossInfo(true, delegate(uint s, ParsePack p, deal_recv d)
        {
            d.fn_0x31_0x26(p, s);
            Common.Singleton<uiMgr>.Instance.showUi<UI_Boss_Panel>(uiDefine.UI_TYPE.UI_BOSS, delegate(_baseUi ui)
            {
                ui.initData(null);
            });
        });
    }
}
