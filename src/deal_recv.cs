/*
 * Decodes the bodies of server messages, one public method per message, reading fields from a
 * ParsePack strictly in wire order. Most decoded values are written into the shared
 * Singleton<GameData> caches (role info, account, player, item, pet, team, trade and rank data),
 * and the UI is then told through cmdAssign.Instance.sendCmd. When a message carries only ids, the
 * handler asks for details through sendPack. Each reply callback gets a size, a fresh ParsePack
 * and a deal_recv, and it reuses the fn_0x33_* decoders here to turn that pack into a structure.
 * Handlers that wait on several such replies share a counter captured by the callbacks, and they
 * notify only once every reply has arrived. Since every read moves the pack's cursor, skipping,
 * adding or reordering a read shifts every later field of that message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

/// <summary>
/// Holds no fields of its own, so one instance can decode any number of messages. The methods are
/// instance members so that sendPack callbacks, which receive a deal_recv as d, can call the
/// fn_0x33_* decoders on the reply pack.
/// </summary>
public class deal_recv
{
    public deal_recv() { }
    /// <summary>
    /// Reads a 16-bit length, passes it to getString and shows the resulting text in a new message
    /// box with no close callback. The size argument is not used.
    /// </summary>
    public void fn_0x10_0x01(ParsePack pk, uint size)
    {
        Int16 len = (Int16)pk.getShort();
        String msg = pk.getString(len);

        DDOLSingleton<UI_MsgBox>.Instance.NewBox(msg);
    }
    /// <summary>
    /// Drops the connection and returns to the login scene without reading the body. The socket is
    /// closed before the waiting indicator and the loading manager are torn down, so the scene
    /// switch to newLogin runs with both already gone.
    /// </summary>
    public void fn_0x10_0x02(ParsePack pk, uint size)
    {
        socket.Instance.closeSocket();
        Singleton<showWaiting>.Instance.destroy();
        Singleton<LoadingMgr>.Instance.Destroy();
        DDOLSingleton<changeScreen>.Instance.change<cg_newLogin>("newLogin");
    }
    /// <summary>
    /// Like the plain disconnect handler, but first shows a server-supplied message. The socket and
    /// the waiting indicator are dropped at once. Destroying the loading manager and switching to
    /// newLogin are deferred into the box callback, so they run only after the box is closed
    /// through x.Close().
    /// </summary>
    public void fn_0x10_0x03(ParsePack pk, uint size)
    {
        socket.Instance.closeSocket();

        Singleton<showWaiting>.Instance.destroy();
        Int16 len = (Int16)pk.getShort();
        String msg = pk.getString(len);
        DDOLSingleton<UI_MsgBox>.Instance.NewBox(msg, (x) => 
            {
                x.Close();
                Singleton<LoadingMgr>.Instance.Destroy();
                DDOLSingleton<changeScreen>.Instance.change<cg_newLogin>("newLogin");
                return;
            }
            );
    }
    /// <summary>
    /// Any nonzero byte counts as success. For example, 1 or 2 both give true and only 0 gives
    /// false.
    /// </summary>
    public bool fn_0x11_0x01(ParsePack pk, uint size)
    {
        return (0 == pk.getByte()) ? false : true;
    }
    /// <summary>
    /// The four-byte server time is read so that the pack cursor is consumed, but the value is not
    /// kept anywhere. This handler returns true for every input.
    /// </summary>
    public bool fn_0x11_0x02(ParsePack pk, uint size)
    {
        UInt32 serverTime = pk.getInt();
        return true;
    }
    /// <summary>
    /// Builds the character-selection list. The first int is stored as the last selected role
    /// before the role count is read, so that field must stay at the front of the body.
    /// </summary>
    public Dictionary<byte, structDefine.selectPlayerInfo> fn_0x21_0x01(ParsePack pk, uint size)
    {
        Dictionary<byte, structDefine.selectPlayerInfo> dicSelectRole = new Dictionary<byte, structDefine.selectPlayerInfo>();
        Singleton<GameData>.Instance._lastSelectRole = pk.getInt();
        Byte count = pk.getByte();
        // Each role record is, in order: a position byte, an id int, job and sex bytes, a level
        // short, a name prefixed by its length, three appearance shorts and a weapon-light byte.
        // Count is a byte, so at most 255 roles are read.
        for (byte i = 0; i < count; i++)
        {
            structDefine.selectPlayerInfo newSelectInfo = new structDefine.selectPlayerInfo();

            newSelectInfo.pos = pk.getByte();
            newSelectInfo.playerid = pk.getInt();
            newSelectInfo.job = (dataDefine.JOB)pk.getByte();
            newSelectInfo.sex = (dataDefine.SEX)pk.getByte();
            newSelectInfo.lv = (Int16)pk.getShort();

            UInt16 nameLen = pk.getShort();
            newSelectInfo.name = (String)pk.getString(nameLen);

            newSelectInfo.fashion = pk.getShort();
            newSelectInfo.ornament = pk.getShort();
            newSelectInfo.weapon = pk.getShort();
            newSelectInfo.wLight = (dataDefine.WEAPON_LIGHT)pk.getByte();

            // Roles are keyed by their position byte. Two records with the same pos make
            // Dictionary.Add throw ArgumentException, so the server must send unique positions.
            dicSelectRole.Add(newSelectInfo.pos, newSelectInfo);
        }
        return dicSelectRole;
    }
    /// <summary>
    /// Collects a byte-counted list of candidate names and both broadcasts them as sr_randomName
    /// and returns them to the caller. An empty count yields an empty list that is still sent.
    /// </summary>
    public List<String> fn_0x21_0x02(ParsePack pk, uint size)
    {
        List<String> roleNameList = new List<string>();

        var len = pk.getByte();
        for (Byte i = 0; i < len; i++)
        {
            var tmp = pk.getString_word();
            roleNameList.Add(tmp);
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.sr_randomName, roleNameList);
        return roleNameList;
    }
    /// <summary>
    /// Forwards the create-role result as an error enum plus the new player id. Both are read
    /// unconditionally, so the id int is present even when the error byte reports a failure.
    /// </summary>
    public void fn_0x21_0x03(ParsePack pk, uint size)
    {
        dataDefine.CREATE_ROLE_ERROR errorType = (dataDefine.CREATE_ROLE_ERROR)pk.getByte();
        uint playerId = pk.getInt();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.sr_createRole,errorType,playerId);
    }
    /// <summary>
    /// Forwards the raw delete-role result byte to listeners without interpreting it.
    /// </summary>
    public void fn_0x21_0x04(ParsePack pk, uint size)
    {
        byte ret = pk.getByte();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.sr_deleteRole,ret);
    }
    /// <summary>
    /// Only a byte of exactly 1 counts as success here. This differs from the login check above,
    /// which accepts any nonzero value, so a 2 would be treated as a failure.
    /// </summary>
    public bool fn_0x21_0x05(ParsePack pk, uint size)
    {
        bool isOk = (pk.getByte() == 1) ? true : false;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.sr_selectRole,isOk);
        return isOk;
    }
    /// <summary>
    /// Fills the local role's identity and progress: id, name, sex, job, level and experience, in
    /// this exact order. Nothing is broadcast, so screens pick these values up from GameData later.
    /// </summary>
    public void fn_0x31_0x01(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.playerid = pk.getInt();

        Singleton<GameData>.Instance._roleInfo.name = pk.getString_word();

        Singleton<GameData>.Instance._roleInfo.sex = (dataDefine.SEX)pk.getByte();
        Singleton<GameData>.Instance._roleInfo.job = (dataDefine.JOB)pk.getByte();
        Singleton<GameData>.Instance._roleInfo.lv = (Int16)pk.getShort();
        Singleton<GameData>.Instance._roleInfo.exp = (Int32)pk.getInt();
    }
    /// <summary>
    /// Loads account fields: numeric id, VIP end time and VIP experience, followed by the temporary
    /// VIP level and time.
    /// </summary>
    public void fn_0x31_0x02(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._account.numID = pk.getInt64();
        Singleton<GameData>.Instance._account.vipEndTime = pk.getInt64();
        Singleton<GameData>.Instance._account.vipExp = (Int32)pk.getInt();
        // Caps the received VIP experience at the last entry of the VIP experience table. For
        // example, if the table ends at 5000 and the server sends 6200, the stored value becomes
        // 5000. An empty table would make the index -1 and throw.
        if (Singleton<GameData>.Instance._account.vipExp > Singleton<GameData>.Instance._ldb.getVipExp()[Singleton<GameData>.Instance._ldb.getVipExp().Count - 1])
        {
            Singleton<GameData>.Instance._account.vipExp = Singleton<GameData>.Instance._ldb.getVipExp()[Singleton<GameData>.Instance._ldb.getVipExp().Count - 1];
        }
        Singleton<GameData>.Instance._account.tmpVipLv = (Int16)pk.getShort();
        Singleton<GameData>.Instance._account.tmpVipTime = pk.getInt64();
    }
    /// <summary>
    /// Reads the attribute point short and six float stats in the order vit, mag, str, agi, feat,
    /// lucky.
    /// </summary>
    public void fn_0x31_0x03(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.attrPoint = (Int16)pk.getShort();
        Singleton<GameData>.Instance._roleInfo.vit = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.mag = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.str = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.agi = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.feat = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.lucky = (float)pk.getFloat();

        // The attribute point value just read is replaced by level minus the sum of the six stats,
        // converted with Convert.ToInt16, which rounds to the nearest integer. For example, lv 10
        // with stats summing to 6.6 gives 3.4, which is stored as 3.
        Singleton<GameData>.Instance._roleInfo.attrPoint = Convert.ToInt16(Singleton<GameData>.Instance._roleInfo.lv
               - (Singleton<GameData>.Instance._roleInfo.vit
               + Singleton<GameData>.Instance._roleInfo.mag
               + Singleton<GameData>.Instance._roleInfo.str
               + Singleton<GameData>.Instance._roleInfo.agi
               + Singleton<GameData>.Instance._roleInfo.feat
               + Singleton<GameData>.Instance._roleInfo.lucky));
    }
    /// <summary>
    /// Sets coins silently. The push update for coins further down also sends nf_coins.
    /// </summary>
    public void fn_0x31_0x04(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.coins = (Int32)pk.getInt();
    }
    /// <summary>
    /// Sets diamonds silently. The push update for diamonds sends nf_diamond.
    /// </summary>
    public void fn_0x31_0x05(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.diamond = (Int32)pk.getInt();
    }
    /// <summary>
    /// Pairs the local clock with the server clock. _startTime is the truncated
    /// realtimeSinceStartup plus one, so 12.7 seconds gives 13. _serverTime is the 64-bit server
    /// value read next.
    /// </summary>
    public void fn_0x31_0x06(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._startTime = (int)Time.realtimeSinceStartup + 1;
        Singleton<GameData>.Instance._serverTime = (Int64)pk.getInt64();
    }
    /// <summary>
    /// Stores strength, its next update time and how many more strength purchases are allowed. The
    /// same three fields arrive in a different order in the fatigue push update.
    /// </summary>
    public void fn_0x31_0x07(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.strength = (Int16)pk.getShort();
        Singleton<GameData>.Instance._roleInfo.fatigueUpdateTime = pk.getInt64();
        Singleton<GameData>.Instance._roleInfo.strengthCanBuyCnt = pk.getShort();
    }
    /// <summary>
    /// Rebuilds the skill level map from scratch. The existing map is cleared first so that Add
    /// does not throw on skill ids that are already present.
    /// </summary>
    public void fn_0x31_0x08(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.dSkillInfo.Clear();

        var job = Singleton<GameData>.Instance._roleInfo.job;
        // Exactly eight level shorts follow, one for each slot 1 to 8. getSkillId maps the current
        // job and slot to a skill id, so the job must already be set by the role info message. If
        // two slots mapped to the same id, Add would throw.
        for (Byte i = 1; i <= 8; i++)
        {
            var lv = (Int16)pk.getShort();
            var id = Singleton<GameData>.Instance.getSkillId(job, i);

            Singleton<GameData>.Instance._roleInfo.dSkillInfo.Add(id, lv);
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_skillInfo, Singleton<GameData>.Instance._roleInfo.dSkillInfo);
    }
    /// <summary>
    /// Replaces the tactical list with exactly five ints. The tactical experience push later
    /// indexes this list by a 1-based position.
    /// </summary>
    public void fn_0x31_0x09(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.lsTactical.Clear();
        for (byte i = 0; i < 5; i++)
        {
            Singleton<GameData>.Instance._roleInfo.lsTactical.Add((int)pk.getInt());
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_tacticalInfo, Singleton<GameData>.Instance._roleInfo.lsTactical);
    }
    /// <summary>
    /// The unsigned count is stored through a cast to Int16, so values above 32767 become negative.
    /// </summary>
    public void fn_0x31_0x0A(ParsePack pk, uint size)
    {
        UInt16 practiceCnt = pk.getShort();
        Singleton<GameData>.Instance._roleInfo.practiceCount = (Int16)practiceCnt;
    }
    /// <summary>
    /// Collects a byte-counted list of room ids and forwards it as fc_roomInfo. It does not touch
    /// GameData.
    /// </summary>
    public void fn_0x31_0x0B(ParsePack pk, uint size)
    {
        Byte teamCnt = pk.getByte();
        List<UInt32> lsRoom = new List<uint>();
        for (Byte i = 0; i < teamCnt; i++)
        {
            lsRoom.Add(pk.getInt());
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_roomInfo, lsRoom);
    }
    /// <summary>
    /// Nothing is read from the pack, so any body this message carries is left unconsumed.
    /// </summary>
    public void fn_0x31_0x0C(ParsePack pk, uint size) { 
    }
    /// <summary>
    /// Updates the role's map id and returns the role's mapId holder so that the caller can act on
    /// the new location.
    /// </summary>
    public structDefine.MAPID fn_0x31_0x0D(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.mapId.mapId = pk.getInt();
        return Singleton<GameData>.Instance._roleInfo.mapId;
    }
    /// <summary>
    /// Clears the pet map, stores the pet capacity, then requests full details for each listed pet
    /// id. Each reply is decoded by the own-pet decoder and added to dPet.
    /// </summary>
    public void fn_0x31_0x0E(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.dPet.Clear();
        Singleton<GameData>.Instance._roleInfo.petCanHave = pk.getByte();
        // getCount is declared outside the loop, so every callback increments the same variable.
        // gd_pet fires once, when the number of replies reaches count. With a count of zero no
        // request is made and gd_pet is not sent from here.
        int getCount = 0;
        Byte count = pk.getByte();
        for (Byte i = 0; i < count; i++)
        {
            var id = pk.getInt();
            Action<uint, ParsePack, deal_recv> action =
                delegate(uint s, ParsePack p, deal_recv d)
                    {
                        getCount++;
                        var p1 = d.fn_0x33_0x02(p, s);
                        Singleton<GameData>.Instance._roleInfo.dPet.Add(p1.id, p1);
                        // The comparison uses >= and the shared counter, so replies may arrive in
                        // any order. The dPet map is complete only when this branch runs.
                        if (getCount >= count)
                        {
                            cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_pet, Singleton<GameData>.Instance._roleInfo.dPet);             
                        }                        
                        return;
                    };
            sendPack.GetPetInfo(id, true, action);
        }
    }
    /// <summary>
    /// Resets the sign-in record, then reads the current index, the accept time and exactly seven
    /// reward pairs of (type id, count). reset must run first, because the pairs are appended to
    /// lsItemInfo.
    /// </summary>
    public void fn_0x31_0x0F(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.signinInfo.reset();
        Singleton<GameData>.Instance._roleInfo.signinInfo.index = pk.getByte();
        Singleton<GameData>.Instance._roleInfo.signinInfo.acceptTime = pk.getInt64();
        for (Byte i = 0; i < 7; i++)
        {
            Singleton<GameData>.Instance._roleInfo.signinInfo.lsItemInfo.Add(new structDefine.itemCount((ushort)pk.getShort(), (Int16)pk.getShort()));
        }
    }
    /// <summary>
    /// Mirrors the pet-list flow for mail. It clears dMail, requests each mail id, decodes every
    /// reply with the mail decoder and sends gd_mail once all count replies are in. A duplicate
    /// mail id among the replies would make dMail.Add throw.
    /// </summary>
    public void fn_0x31_0x10(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.dMail.Clear();
        int getCount = 0;
        Byte count = pk.getByte();
        for (Byte i = 0; i < count; i++)
        {
            var id = pk.getInt();
            Action<uint, ParsePack, deal_recv> action =
                delegate(uint s, ParsePack p, deal_recv d)
                    {
                        getCount++;
                        var p1 = d.fn_0x33_0x03(p, s);
                        Singleton<GameData>.Instance._roleInfo.dMail.Add(p1.id, p1);
                        if (getCount >= count)
                        {
                            cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_mail, Singleton<GameData>.Instance._roleInfo.dMail);
                        }
                        return;
                    };
            sendPack.GetMailInfo(id, true, action);
        }
    }
    /// <summary>
    /// The employ list is cleared before the on/off flag is read. When the flag is not 1, the list
    /// stays empty and no command is sent.
    /// </summary>
    public void fn_0x31_0x11(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.lsEmployInfo.Clear();
        var isOn=(pk.getByte() == 1);

        if(isOn)
        {
            int getCount = 0;
            Byte count = pk.getByte();
            dataDefine.JOB job = (dataDefine.JOB)pk.getByte();

            // Unlike the pet and mail lists, an empty employ list is still reported right away, so
            // listeners receive the cleared list.
            if (count == 0)
            {
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_employInfo, Singleton<GameData>.Instance._roleInfo.lsEmployInfo);
            }
            else
            {
                for (Byte i = 0; i < count; i++)
                {
                    // Score and the two run times are read only to advance the pack past this
                    // entry. Only the player id is used, to fetch the full player info.
                    var playerId = pk.getInt();
                    var score = pk.getShort();
                    var normalRunTime = pk.getInt();
                    var quickRunTime = pk.getInt();
                    // Each callback appends the fetched player in arrival order, so lsEmployInfo
                    // may not match the order sent by the server. gd_employInfo fires when the
                    // shared counter reaches count.
                    Action<structDefine.playerInfo> action =
                        delegate(structDefine.playerInfo pInfo)
                            {
                                getCount++;
                                Singleton<GameData>.Instance._roleInfo.lsEmployInfo.Add(pInfo);
                                if (getCount >= count)
                                {
                                    cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_employInfo, Singleton<GameData>.Instance._roleInfo.lsEmployInfo);
                                }                                
                                return;
                            };
                    sendPack.GetPlayerInfo(playerId, action, false, true);
                }
            }            
            
        }
    }
    /// <summary>
    /// Stores the highest opened chapter and gate, then sends a bare nf_openNewGate so that
    /// listeners re-read them from GameData.
    /// </summary>
    public void fn_0x31_0x12(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.openChapter = pk.getByte();
        Singleton<GameData>.Instance._roleInfo.openGate = pk.getByte();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_openNewGate);
    }
    /// <summary>
    /// The int is a time remaining, and it is turned into an absolute end time by adding the
    /// current timestamp. For example, 300 sent at timestamp 1000 stores 1300. Zero is kept as 0
    /// rather than becoming the current time.
    /// </summary>
    public void fn_0x31_0x13(ParsePack pk, uint size)
    {
        Int32 endTime = (Int32)pk.getInt();
        Int64 curTime = (Int64)Common.COM.getTimeStamp();
        if (endTime != 0)
        {
            Singleton<GameData>.Instance._roleInfo.eggMakeEndTime = endTime + curTime;
        }
        else
            Singleton<GameData>.Instance._roleInfo.eggMakeEndTime = 0;
    }
    /// <summary>
    /// Fills the arena record with five ints in the order wins, losses, max score, count and
    /// current score. No notification is sent.
    /// </summary>
    public void fn_0x31_0x14(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.sports.win = (int)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.sports.loss = (int)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.sports.maxScore = (int)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.sports.num = (int)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.sports.curScore = (int)pk.getInt();
    }
    /// <summary>
    /// Rebuilds the player's own trade listings. The trade coin total comes first, then a
    /// byte-counted list of listings, each of which is added right away with its item info still
    /// missing.
    /// </summary>
    public void fn_0x31_0x15(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.lsTsItem.Clear();
        Singleton<GameData>.Instance._roleInfo.tradeCoins = (Int32)pk.getInt();
        Byte count = pk.getByte();
        Byte cnt = 0;
        for (Byte i = 0; i < count; i++)
        {
            structDefine.tradeSelfItem tsi = new structDefine.tradeSelfItem();
            tsi.id = (UInt32)pk.getInt();
            tsi.ic.count = (Int16)pk.getShort();
            tsi.endTime = (UInt64)pk.getInt64();
            tsi.price = (Int32)pk.getInt();
            tsi.tState = (dataDefine.TRADESTATE)pk.getByte();

            Singleton<GameData>.Instance._roleInfo.lsTsItem.Add(tsi);
            // The callback attaches the fetched item info to every listing with the same id, so
            // repeated ids all receive it. cnt is a shared Byte counter, and gd_tsItem fires once
            // it reaches count. With zero listings nothing is sent.
            Action<structDefine.itemInfo> action =
                delegate(structDefine.itemInfo item)
                    {
                        Singleton<GameData>.Instance._roleInfo.lsTsItem.ForEach
                            (
                            delegate(structDefine.tradeSelfItem x)
                                 {
                                     if (x.id == item.id)
                                     {
                                         x.info = item;
                                     }             
                                     return;
                                 }
                            );
                        cnt++;
                        if (cnt >= count)
                        {
                            cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_tsItem, Singleton<GameData>.Instance._roleInfo.lsTsItem); 
                        }                        
                        return;
                    };
            sendPack.GetItemInfo(tsi.id, action, false);
        }
    }
    /// <summary>
    /// For each trade id, cached info from _dTiInfo is sent right away. Otherwise the id is
    /// requested, and the reply is decoded by the trade item decoder, which also stores it in
    /// _dTiInfo. Cached and fetched items can therefore reach listeners in a different order from
    /// the ids.
    /// </summary>
    public void fn_0x31_0x16(ParsePack pk, uint size) 
    {
        Byte cnt = pk.getByte();
        for (Byte i = 0; i < cnt; i++)
        {
            UInt32 id = pk.getInt();
            if (!Singleton<GameData>.Instance._dTiInfo.ContainsKey(id))
            {
                sendPack.GetTradeItemInfo(id, true, (s, p, d) =>
                {
                    structDefine.tradeItemInfo item = d.fn_0x33_0x04(p, s);
                    cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_tradeItemInfo, item); 
                });
            }
            else
            {
                var item = Singleton<GameData>.Instance._dTiInfo[id];
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_tradeItemInfo, item); 
            }

        }
    }
    /// <summary>
    /// Clears the friend map and requests each friend's player info. Each reply adds or overwrites
    /// one entry and sends gd_friendInfo for that single friend, so listeners receive friends one
    /// at a time rather than as a finished list.
    /// </summary>
    public void fn_0x31_0x17(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.dFriend.Clear();
        Byte cnt = pk.getByte();
        for (Byte i = 0; i < cnt; i++)
        {
            UInt32 playerid = pk.getInt();
            sendPack.GetPlayerInfo(playerid, pInfo =>
            {
                if (!Singleton<GameData>.Instance._roleInfo.dFriend.ContainsKey(pInfo.id))
                {
                    Singleton<GameData>.Instance._roleInfo.dFriend.Add(pInfo.id, pInfo);
                }
                else
                {
                    Singleton<GameData>.Instance._roleInfo.dFriend[pInfo.id] = pInfo;
                }
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_friendInfo, pInfo);
            }, false, true);
        }
    }
    /// <summary>
    /// Reads two flag bytes, where only 1 means true. The reward list is cleared in every case, and
    /// reward pairs follow in the body only while exploring is set, so the ushort count is read
    /// only in that case.
    /// </summary>
    public void fn_0x31_0x18(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.work.isExploreing = pk.getByte()==1;
        Singleton<GameData>.Instance._roleInfo.work.timeIsFull = pk.getByte()==1;
        Singleton<GameData>.Instance._roleInfo.work.lsReward.Clear();
        if (Singleton<GameData>.Instance._roleInfo.work.isExploreing)
        {
            UInt16 poCnt = pk.getShort();
            for (int i = 0; i < poCnt; i++)
            {
                structDefine.itemCount itemCnt = new structDefine.itemCount();
                itemCnt.typeId = (UInt16)pk.getShort();
                itemCnt.count = (short)pk.getShort();
                Singleton<GameData>.Instance._roleInfo.work.lsReward.Add(itemCnt);
            }
        }
    }
    /// <summary>
    /// Reads one byte per VIP level, up to roleMaxVIPLv from the local config, and appends true for
    /// a byte of 1. Index i in lsVIPBoxInfo belongs to the 1-based box i+1 used by the VIP box
    /// purchase reply.
    /// </summary>
    public void fn_0x31_0x19(ParsePack pk, uint size)
    {
        for (int i = 0; i < Singleton<GameData>.Instance._ldb.getConfigInfo().roleMaxVIPLv; i++)
        {
            var isOK=((pk.getByte()==1) ? true : false);
            Singleton<GameData>.Instance._roleInfo.lsVIPBoxInfo.Add(isOK); 
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_vipBoxInfo);
    }
    /// <summary>
    /// Builds a ranking of one type. Rank is taken from the order of the list, and the value from
    /// the int that follows each player id. Names and jobs are filled in later, as the player info
    /// for each entry arrives.
    /// </summary>
    public void fn_0x31_0x1A(ParsePack pk, uint size)
    {
        structDefine.rankInfo rInfo = new structDefine.rankInfo();
        int getCount = 0;
        rInfo.rType = (dataDefine.RANK_TYPE)pk.getByte();
        Byte cnt = pk.getByte();
        for (Byte i = 0; i < cnt; i++)
        {
            structDefine.rankInfo.pvInfo pv;
            pv = new structDefine.rankInfo.pvInfo();
            UInt32 playerId = pk.getInt();
            // The position in the list sets the rank: the first entry gets rank 1 and the fifth
            // gets rank 5. A player id listed twice would make dicPlayerVal.Add throw.
            pv.rank = i + 1;
            pv.val = (Int32)pk.getInt();

            rInfo.dicPlayerVal.Add(playerId, pv);

            sendPack.GetPlayerInfo(playerId, (player) =>
            {
                // The entry is copied out, changed and written back through the indexer. This
                // read-modify-write keeps the change when pvInfo is a struct.
                var pvInfo = rInfo.dicPlayerVal[player.id];
                pvInfo.job = Singleton<GameData>.Instance.JobToTypeId(player.job);
                pvInfo.name = player.name;
                // For level rankings the value is replaced by the fetched player level. Fight
                // value and arena rankings keep the int sent in the ranking message.
                switch (rInfo.rType)
                {
                    case dataDefine.RANK_TYPE.RANK_FIGHTVAL:
                    case dataDefine.RANK_TYPE.RANK_PVP:
                        break;
                    case dataDefine.RANK_TYPE.RANK_LV:
                        pvInfo.val = (Int32)player.lv;
                        break;
                    default:
                        break;
                }

                rInfo.dicPlayerVal[player.id] = pvInfo;
                getCount++;
                // When every reply is in, the finished dictionary is stored in the GameData field
                // for its rank type and gd_rankInfo is sent. Types not listed here are sent
                // without being stored.
                if (getCount >= cnt)
                {
                    switch (rInfo.rType)
                    {
                        case dataDefine.RANK_TYPE.RANK_FIGHTVAL:
                            Singleton<GameData>.Instance._dFightValRank = rInfo.dicPlayerVal;
                            break;
                        case dataDefine.RANK_TYPE.RANK_LV:
                            Singleton<GameData>.Instance._dLevelRank = rInfo.dicPlayerVal;
                            break;
                        case dataDefine.RANK_TYPE.RANK_PVP:
                            Singleton<GameData>.Instance._dSportRank = rInfo.dicPlayerVal;
                            break;
                        default:
                            break;                        
                    }

                    cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_rankInfo, rInfo);
                }
            }, true, true);
        }
    }
    /// <summary>
    /// Adds or updates the gate reached in each chapter of the team's record, then sends the whole
    /// team info. The team join handlers also call this method directly on the reply to their gate
    /// pass request.
    /// </summary>
    public void fn_0x31_0x1C(ParsePack pk, uint size)
    {
        Byte passCnt = pk.getByte();
        for (Byte i = 0; i < passCnt; i++)
        {
            Byte chapter = pk.getByte();
            Byte gatePass = pk.getByte();
            if (Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter.ContainsKey(chapter))
            {
                Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter[chapter] = gatePass;
            }
            else
            {
                Singleton<GameData>.Instance._roleInfo.teamInfo._dOpenChapter.Add(chapter, gatePass);
            }
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_teamOpenChapter, Singleton<GameData>.Instance._roleInfo.teamInfo);
    }
    /// <summary>
    /// Returns true only when the result byte is exactly 1.
    /// </summary>
    public bool fn_0x31_0x1D(ParsePack pk, uint size)
    {
        var retVal = pk.getByte();
        return (1 == retVal);
    }
    /// <summary>
    /// Decodes a market list of coin orders keyed by ratio into a local dictionary and sends it
    /// without storing it. Two orders with the same ratio would make Add throw.
    /// </summary>
    public void fn_0x31_0x1E(ParsePack pk, uint size)
    {
        Int16 cnt = (Int16)pk.getShort();
        Dictionary<Int32, structDefine.coinOrderInfo.coinOrderStruct> dCoinOrder = new Dictionary<int, structDefine.coinOrderInfo.coinOrderStruct>();
        for (Int16 i = 0; i < cnt; i++)
        {
            structDefine.coinOrderInfo.coinOrderStruct cof=new structDefine.coinOrderInfo.coinOrderStruct();
            cof.ratio = (Int32)pk.getInt();
            cof.count = (UInt16)pk.getShort();
            dCoinOrder.Add(cof.ratio, cof);
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_coinOrders, dCoinOrder);
    }
    /// <summary>
    /// Decodes one page of public teams. The leading flag, true only for 1, is forwarded with the
    /// list as its last argument. Each entry holds a team id, job, level, fight value, member
    /// count, description and name.
    /// </summary>
    public void fn_0x31_0x1F(ParsePack pk, uint size)
    {
        var next = pk.getByte() == 1;
        Int16 count = (Int16)pk.getShort();

        List<structDefine.teamInfo> lsTi = new List<structDefine.teamInfo>();
        for (Int16 i = 0; i < count; i++)
        {           
            structDefine.teamInfo ti = new structDefine.teamInfo();
            ti.teamId=pk.getInt();

            ti.job=(dataDefine.JOB)pk.getByte();
            ti.lv = pk.getShort();
            ti.fightVal = pk.getInt();
            ti.teamNum = (Byte)pk.getByte();
            ti.des = (String)pk.getString_word();
            ti.teamName = (String)pk.getString_word();

            lsTi.Add(ti); 
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_teamInfo, lsTi, next);
    }
    public void fn_0x31_0x20(ParsePack pk, uint size)
    {
        // The team record is reset before the flag is checked, so with no team, listeners get an
        // empty record. With a team, the team info and the gate pass are fetched in turn, and both
        // notifications are sent only after the second reply.
        Singleton<GameData>.Instance._roleInfo.teamInfo.reset();

        var exits = pk.getByte();
        if (exits == 1)
        {
            UInt32 teamId = (UInt32)pk.getInt();
            sendPack.GetTeamInfo(teamId, true, (s, p, d) =>
            {
                // The team decoder returns null when its reply says no team exists, and an empty
                // teamInfo is stored in that case.
                Singleton<GameData>.Instance._roleInfo.teamInfo = d.fn_0x33_0x07(p, s) ?? new structDefine.teamInfo();
                sendPack.GetGatePass(true, (s1, p1, d1) =>
                    {
                        d1.fn_0x31_0x1C(p1, s1);
                        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_teamRoleChange, Singleton<GameData>.Instance._roleInfo.teamInfo);
                        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_selfTeam, Singleton<GameData>.Instance._roleInfo.teamInfo);
                    });
            });
        }
        else
        {
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_teamRoleChange, Singleton<GameData>.Instance._roleInfo.teamInfo);
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_selfTeam , Singleton<GameData>.Instance._roleInfo.teamInfo);
        }
    }
    /// <summary>
    /// For each applicant id, player info is fetched and an nf_queryJoinTeam command with job type,
    /// level, name, fight value and id is sent for each reply.
    /// </summary>
    public void fn_0x31_0x21(ParsePack pk, uint size)
    {
        Int16 count = (Int16)pk.getShort();
        for (Int16 i = 0; i < count; i++)
        {
            UInt32 applyPlayerId = pk.getInt();
            sendPack.GetPlayerInfo(applyPlayerId,(pInfo)=>
                {
                    cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_queryJoinTeam,
                        Singleton<GameData>.Instance.JobToTypeId(pInfo.job), pInfo.lv, pInfo.name, pInfo.fightVal, pInfo.id);
                }, false, true);
        }
    }
    /// <summary>
    /// Resets the solo lineup and sets its team id to the local player id. It then reads a tactical
    /// byte followed by exactly three members, each an object id and a position byte.
    /// </summary>
    public void fn_0x31_0x22(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.singleTeamInfo.reset();
        Singleton<GameData>.Instance._roleInfo.singleTeamInfo.tactical = (dataDefine.TACTICAL)pk.getByte();
        Singleton<GameData>.Instance._roleInfo.singleTeamInfo.teamId = Singleton<GameData>.Instance._roleInfo.playerid;
        for (Byte i = 0; i < 3; i++)
        {
            structDefine.teamInfo.pInfo p;
            p = new structDefine.teamInfo.pInfo();
            p.objId = pk.getInt();
            p.pos = pk.getByte();

            Singleton<GameData>.Instance._roleInfo.singleTeamInfo.lsPlayerInfo.Add(p);
        }
        
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_singleTeam, Singleton<GameData>.Instance._roleInfo.singleTeamInfo);
    }

    /// <summary>
    /// Replaces the player's own coin orders. The sold count comes first, then a short-counted list
    /// of (ratio, count) pairs keyed by ratio. Listeners are told with a bare gd_selfCoinOrders and
    /// read GameData themselves.
    /// </summary>
    public void fn_0x31_0x23(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.coinOrderInfo.dCoinOrders.Clear();
        Singleton<GameData>.Instance._roleInfo.coinOrderInfo.soldCount = (UInt16)pk.getShort();

        var cnt = (Int16)pk.getShort();
        for (int i = 0; i < cnt; i++)
        {
            structDefine.coinOrderInfo.coinOrderStruct code = new structDefine.coinOrderInfo.coinOrderStruct();
            code.ratio = (Int32)pk.getInt();
            code.count = (UInt16)pk.getShort();
            Singleton<GameData>.Instance._roleInfo.coinOrderInfo.dCoinOrders.Add(code.ratio, code);
        }

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_selfCoinOrders);
    }
    /// <summary>
    /// Forwards the tower progress, a chapter byte and a gate index byte, without storing it.
    /// </summary>
    public void fn_0x31_0x24(ParsePack pk, uint size)
    {
        Byte chapter = pk.getByte();
        Byte gateIndex = pk.getByte();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_towerInfo, chapter, gateIndex);
    }
    /// <summary>
    /// Sends one gd_trialBoss command per (chapter, gate) pair, so listeners are called cnt times
    /// instead of once with a list.
    /// </summary>
    public void fn_0x31_0x25(ParsePack pk, uint size)
    {
        var cnt = pk.getByte();
        for (Byte i = 0; i < cnt; i++)
        {
            Byte chapterid = pk.getByte();
            Byte gateIndex = pk.getByte();
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_trialBoss, chapterid, gateIndex);
        }
    }
    /// <summary>
    /// Replaces the whole world boss record. Three box flags and the received flag count as true
    /// only for a byte of 1, and the field order must match the server exactly.
    /// </summary>
    public void fn_0x31_0x26(ParsePack pk, uint size)
    {
        structDefine.worldBossInfo info=new structDefine.worldBossInfo();
        info.rank = pk.getShort();
        info.attackVal = (Int32)pk.getInt();
        info.fightCount = pk.getByte();
        info.isReceived = pk.getByte() == 1 ? true : false;
        info.isBox1 = pk.getByte() == 1 ? true : false;
        info.isBox2 = pk.getByte() == 1 ? true : false;
        info.isBox3 = pk.getByte() == 1 ? true : false;
        info.bossId = pk.getShort();
        info.bossLoseHp = (Int32)pk.getInt();
        info.level1NeedHp = (Int32)pk.getInt();
        info.level2NeedHp = (Int32)pk.getInt();
        info.level3NeedHp = (Int32)pk.getInt();
        info.bossHp = (Int32)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.worldBossInfo = info;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_worldBossInfo);
    }
    /// <summary>
    /// Rebuilds the daily task list from (id byte, value short) pairs, then stores the answered
    /// count from the trailing int. The task progress push later changes these entries by id.
    /// </summary>
    public void fn_0x31_0x27(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.dayTask.lsDayTask.Clear();

        var cnt = pk.getByte();
        for (Byte i = 0; i < cnt; i++)
        {
            structDefine.dayTask.datTaskStruct data=new structDefine.dayTask.datTaskStruct();
            data.id = pk.getByte();
            data.curVal = (Int16)pk.getShort();
            Singleton<GameData>.Instance._roleInfo.dayTask.lsDayTask.Add(data);
        }
        int ets = (int)pk.getInt();

        Singleton<GameData>.Instance._roleInfo.dayTask.dayAnsweredConut = ets;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_dayActivity, Singleton<GameData>.Instance._roleInfo.dayTask.lsDayTask); 
    }
    /// <summary>
    /// Adds or updates the guide step for one guide type, sends the whole map and returns the
    /// stored step. The step byte is read inside either branch, after the type byte.
    /// </summary>
    public byte fn_0x31_0x28(ParsePack pk, uint size) 
    {
        var type = (dataDefine.NEWGUIDE_TYPE)pk.getByte();
        if (Singleton< GameData>.Instance._roleInfo.dNewGuideIndex.ContainsKey(type))
        {
            Singleton<GameData>.Instance._roleInfo.dNewGuideIndex[type] = pk.getByte();
        }
        else
        {
            Singleton<GameData>.Instance._roleInfo.dNewGuideIndex.Add(type, pk.getByte());
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_newGuideInfo, Singleton<GameData>.Instance._roleInfo.dNewGuideIndex);

        return Singleton<GameData>.Instance._roleInfo.dNewGuideIndex[type];
    }
    /// <summary>
    /// Returns true only when the result byte is exactly 1.
    /// </summary>
    public bool fn_0x31_0x29(ParsePack pk, uint size)
    {
        var retVal = pk.getByte();
        return (1 == retVal);
    }
    /// <summary>
    /// Stores how many weapon attribute resets have been used. A successful reset reply increases
    /// this value locally.
    /// </summary>
    public void fn_0x31_0x2A(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.weaponResetAttr = pk.getByte();
    }
	/// <summary>
	/// Registers the player's owned tasks in two groups. Each group has a type byte, where 1 means
	/// Main and anything else Branch, followed by a short-counted list of task ids passed to
	/// OwnedTask.
	/// </summary>
	public void fn_0x31_0x2B(ParsePack pk, uint size) 
    {
        //当前角色 领取任务的数量
        Singleton<GameData>.Instance._roleInfo.taskMgr.CanGetCnt = pk.getShort();
        Byte mtp = pk.getByte();
        UInt16 mTaskCount = pk.getShort();
        for (int i = 0; i < mTaskCount; i++)
        {
            UInt16 taskID = pk.getShort();
            Task.TaskType type = (mtp == 1) ? Task.TaskType.Main : Task.TaskType.Branch;
            Singleton<GameData>.Instance._roleInfo.taskMgr.OwnedTask(taskID, type);

        }
        Byte btp = pk.getByte();
        UInt16 bTaskCount = pk.getShort();
        for (int i = 0; i < bTaskCount; i++)
        {
            UInt16 taskID = pk.getShort();
            Task.TaskType type = (btp == 1) ? Task.TaskType.Main : Task.TaskType.Branch;
            Singleton<GameData>.Instance._roleInfo.taskMgr.OwnedTask(taskID, type);
        }

	}

    /// <summary>
    /// Both fields are always read. The room count is forwarded only when the result byte is 1.
    /// </summary>
    public void fn_0x31_0x2C(ParsePack pk, uint size)
    {
        var result=(pk.getByte()==1);
        UInt16 cnt=(UInt16)pk.getShort();

        if (result)
        {           
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_bossRoomNum, cnt);
        }
    }

    /// <summary>
    /// Stores the coefficient, then adds or updates one entry per level. Each entry is a level
    /// byte, a type id short and exactly two (value short, attribute type byte) pairs, keyed by
    /// level.
    /// </summary>
    public void fn_0x31_0x2D(ParsePack pk, uint size)
    { 
        var coefficient=(UInt32)pk.getInt();

        Singleton<GameData>.Instance._roleInfo.QihunInfo.coefficient = coefficient;

        Byte count=(Byte)pk.getByte();

        for (int i = 0; i < count; i++)
        {
            structDefine.qihunInfo.qihunStruct qs;
            qs = new structDefine.qihunInfo.qihunStruct();

            qs.lv=(Byte)pk.getByte();
            qs.typeId=(UInt16)pk.getShort();

            qs.lsAttr = new List<structDefine.equipInfo.ATTR_INFO>();
            qs.lsAttr.Add(new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte()));
            qs.lsAttr.Add(new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte()));

            if (!Singleton<GameData>.Instance._roleInfo.QihunInfo.dQInfo.ContainsKey(qs.lv))
            {
                Singleton<GameData>.Instance._roleInfo.QihunInfo.dQInfo.Add(qs.lv, qs);
            }
            else
            {
                Singleton<GameData>.Instance._roleInfo.QihunInfo.dQInfo[qs.lv] = qs;
            }
        }
    }

    /// <summary>
    /// Checkerboard fields follow only when the open flag is 1, and only then are they stored and
    /// gd_checkerboardInfo sent. Otherwise just the flag is consumed.
    /// </summary>
    public void fn_0x31_0x2E(ParsePack pk, uint size) 
    {
        bool isOpen = (pk.getByte() == 1) ? true : false;
        if (isOpen)
        {
            int idx=(int)pk.getInt();
            int lastUseTimeStamp=(int)pk.getInt();
            Byte checkerBoardid=pk.getByte();
            int score=(int)pk.getInt();
            Singleton<GameData>.Instance._roleInfo.checkerboardInfo.curIdx = idx;
            Singleton<GameData>.Instance._roleInfo.checkerboardInfo.canUseTime = lastUseTimeStamp;
            Singleton<GameData>.Instance._roleInfo.checkerboardInfo.checkerboardId = checkerBoardid;
            Singleton<GameData>.Instance._roleInfo.checkerboardInfo.score = score;
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_checkerboardInfo);
        }
    }

    /// <summary>
    /// Escort fields follow only when the open flag is 1. The three per-type run counts come first,
    /// then the start time, the escort and plundered counts, and the escort type.
    /// </summary>
    public void fn_0x31_0x2F(ParsePack pk, uint size) 
    { 
        bool isOpen = (pk.getByte() == 1) ? true : false;
        if (isOpen)
        {
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartATime = pk.getShort();
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartBTime = pk.getShort();
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartCTime = pk.getShort();

            Singleton<GameData>.Instance._roleInfo.escortInfo.startTime = pk.getInt64();
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartCount = pk.getByte();
            Singleton<GameData>.Instance._roleInfo.escortInfo.plunderedCount = pk.getByte();
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartType = pk.getByte();

            // The remaining plunder count is the configured maximum minus the byte sent. For
            // example, a maximum of 5 and a byte of 2 leaves 3.
            Singleton<GameData>.Instance._roleInfo.escortInfo.canPlunderCount = ((byte)(Singleton<GameData>.Instance.getMaxPlunderDartCount() - pk.getByte()));

            cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_escortInfo);
        }
    }

    /// <summary>
    /// Builds the world boss damage ranking, where the rank comes from position in the list (first
    /// entry 1). Each entry is a damage int followed by a name.
    /// </summary>
    public void fn_0x31_0x30(ParsePack pk, uint size)
    {
        List<structDefine.rankStruct> lss = new List<structDefine.rankStruct>();
        Int16 num = (Int16)pk.getShort();
        for (Int16 i = 0; i < num; i++)
        {
            Int16 rank = (Int16)(i + 1);
            Int32 hurtValue=(Int32)pk.getInt();
            var rstr = pk.getString_word();
            structDefine.rankStruct rs= new structDefine.rankStruct(rank, rstr, hurtValue);
            lss.Add(rs);
        }

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_WorldBossattackRank, lss);
    }
    //装备信息
    public structDefine.equipInfo fn_0x33_0x01(ParsePack pk, uint size)
    {
        // Decodes an item record. The equipment-only fields follow only when the equip flag is 1,
        // so the body is shorter for plain items. The result is added to or updated in _dTmpItem
        // by id and also returned.
        structDefine.equipInfo equipinfo = new structDefine.equipInfo();
        equipinfo.id = pk.getInt();
        equipinfo.isEquip = pk.getByte() == 1 ? true : false;
        equipinfo.iType = (dataDefine.ITEMTYPE)pk.getByte();
        equipinfo.itemCount.typeId=(UInt16)pk.getShort();
        if (equipinfo.isEquip)
        {
            equipinfo.job=(dataDefine.JOB)pk.getByte();
            equipinfo.lv = (Int16)pk.getShort();
            equipinfo.base_attr1 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte());
            equipinfo.base_attr2 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte());
            equipinfo.attr1 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte());
            equipinfo.attr2 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte());

            equipinfo.qualityLv = pk.getShort();
            equipinfo.maker = pk.getString_word();
        }

        if (Singleton<GameData>.Instance._dTmpItem.ContainsKey(equipinfo.id))
        {
            Singleton<GameData>.Instance._dTmpItem[equipinfo.id] = equipinfo;
        }
        else
        {
            Singleton<GameData>.Instance._dTmpItem.Add(equipinfo.id, equipinfo);
        }
        return equipinfo;
    }
    //宠物信息
    public structDefine.petInfo fn_0x33_0x02(ParsePack pk, uint size) 
    { 
        // Decodes one of the local player's own pets. The owner is taken from the local role
        // rather than from the pack.
        structDefine.petInfo petinfo = new structDefine.petInfo();
        petinfo.playerid = Singleton<GameData>.Instance._roleInfo.playerid;
        petinfo.id = (UInt32)pk.getInt();
        petinfo.isSelf = (pk.getByte() == 1) ? true : false;
        petinfo.state=(dataDefine.PETSTATE)pk.getByte();
        petinfo.typeId=(UInt16)pk.getShort();
        petinfo.character=(dataDefine.PETCHARACTER)pk.getByte();
        petinfo.useLv = (Int16)pk.getShort();
        petinfo.exp = (Int32)pk.getInt();
        petinfo.star = (Byte)pk.getByte();
        // Growth arrives as an int scaled by 1000, so 1250 becomes 1.25.
        petinfo.grow = (int)pk.getInt()/1000.0f;
        petinfo.proficiency=(Int32)pk.getInt();
        petinfo.activeSkill = (UInt16)pk.getShort();

        // Exactly eight skill slots are read and keyed 1 to 8. The pet skill push updates them by
        // the same slot numbers.
        for (Byte i = 1; i <= 8; i++)
        {
            petinfo.dicSkill.Add(i, (UInt16)pk.getShort());
        }

        petinfo.canEatCnt = pk.getByte();

        // Ten aptitude shorts follow in a fixed order, then the count of aptitude uses.
        petinfo.aptitude.Hp_Aptitude = (Int16)pk.getShort();
        petinfo.aptitude.PhyHarm_Aptitude = (Int16)pk.getShort();
        petinfo.aptitude.PhyDef_Aptitude = (Int16)pk.getShort();
        petinfo.aptitude.MagHarm_Aptitude = (Int16)pk.getShort();
        petinfo.aptitude.MagDef_Aptitude = (Int16)pk.getShort();
        petinfo.aptitude.Dodge_Aptitude = (Int16)pk.getShort();
        petinfo.aptitude.Exact_Aptitude = (Int16)pk.getShort();
        petinfo.aptitude.Speed_Aptitude = (Int16)pk.getShort();
        petinfo.aptitude.CritHarm_Aptitude = (Int16)pk.getShort();
        petinfo.aptitude.Crit_Aptitude = (Int16)pk.getShort();

        petinfo.aptitudeUseCount = (Byte)pk.getByte();

        // nextExp is derived locally: the level is looked up from the total experience, and the
        // experience needed for the next level is taken from that level.
        Int16 curLv = Singleton<GameData>.Instance.getPetLv(petinfo.exp);
        petinfo.nextExp = Singleton<GameData>.Instance.getPetNextLvNeedExp(curLv);

        return petinfo;
    }
    //邮箱信息
    public structDefine.emailInfo fn_0x33_0x03(ParsePack pk, uint size) 
    {
        // Decodes a mail: id, time, sender and content, each text with a short length prefix, a
        // read flag that is true only for 1, and one attached item as (type id, count).
        structDefine.emailInfo einfo=new structDefine.emailInfo();
        einfo.id = (UInt32)pk.getInt();
        einfo.time=pk.getInt64();
        Int16 slen = (Int16)pk.getShort();
        einfo.sender=pk.getString(slen);

        slen = (Int16)pk.getShort();
        einfo.context=pk.getString(slen);

        einfo.isRead=((pk.getByte()==1) ? true :false);

        einfo.item.typeId=pk.getShort();
        einfo.item.count=(Int16)pk.getShort();

        return einfo;
    }

    /// <summary>
    /// Decodes a trade market entry and adds or updates it in _dTiInfo by trade id. The trade item
    /// handler uses that cache to skip later requests for the same id.
    /// </summary>
    public structDefine.tradeItemInfo fn_0x33_0x04(ParsePack pk, uint size) 
    {
        structDefine.tradeItemInfo tItem = new structDefine.tradeItemInfo();

        tItem.tradeId = (UInt32)pk.getInt();
        tItem.iColor=(dataDefine.ITEM_COLOR)pk.getByte();
        tItem.strengthenLv = pk.getByte();
        tItem.ic.typeId = pk.getShort();
        tItem.ic.count = (Int16)pk.getShort();
        tItem.itemId = (UInt32)pk.getInt();
        tItem.price = (Int32)pk.getInt();
        tItem.endTime = pk.getInt64();

        if (Singleton<GameData>.Instance._dTiInfo.ContainsKey(tItem.tradeId))
        {
            Singleton<GameData>.Instance._dTiInfo[tItem.tradeId] = tItem;
        }
        else
        {
            Singleton<GameData>.Instance._dTiInfo.Add(tItem.tradeId, tItem);
        }

        return tItem;    
    }

    /// <summary>
    /// Decodes a byte-counted list of players. Each entry starts with a presence byte. Nonzero
    /// means a full record follows, which is added or updated in _dPlayerInfo. Zero means only an
    /// id follows, and the entry is returned with default values and is not cached.
    /// </summary>
    public List<structDefine.playerInfo> fn_0x33_0x05(ParsePack pk, uint size)
    {
        List<structDefine.playerInfo> lsOn=new List<structDefine.playerInfo>();

        Byte id = pk.getByte();
        for (int i = 0; i < id; i++)
        {
            structDefine.playerInfo pInfo = new structDefine.playerInfo();

            if (pk.getByte() != 0)
            {
                pInfo.id = pk.getInt();

                pInfo.vipLv = (Int16)pk.getShort();

                pInfo.isOnLine = pk.getByte() == 1;
                pInfo.offLineTime = pk.getInt64();

                pInfo.job = (dataDefine.JOB)pk.getByte();

                pInfo.sex = (dataDefine.SEX)pk.getByte();

                pInfo.lv = (Int16)pk.getShort();

                pInfo.wLight = (dataDefine.WEAPON_LIGHT)pk.getByte();

                pInfo.weapon = pk.getShort();

                pInfo.ornament = pk.getShort();
                pInfo.fashion = pk.getShort();

                pInfo.name = (String)pk.getString_word();

                pInfo.fightVal = (Int32)pk.getInt();
                pInfo.curScore = (Int32)pk.getInt();
                pInfo.maxScore = (Int32)pk.getInt();

                pInfo.mapId.mapId = pk.getInt();

                Debug.Log(pInfo.name + "   fightVal:" + pInfo.fightVal.ToString());
                if (Singleton<GameData>.Instance._dPlayerInfo.ContainsKey(pInfo.id))
                {
                    Singleton<GameData>.Instance._dPlayerInfo[pInfo.id] = pInfo;
                }
                else
                {
                    Singleton<GameData>.Instance._dPlayerInfo.Add(pInfo.id, pInfo);
                }                
            }
            else
            {
                pInfo.id = (UInt32)pk.getInt();
            }

            lsOn.Add(pInfo);
        }

        return lsOn;
    }
    /// <summary>
    /// The offline time is in the body only when the online byte is not 1, and it stays 0 for
    /// online players. A cached player is updated only when present, but the command is sent for
    /// any id.
    /// </summary>
    public bool fn_0x33_0x06(ParsePack pk, uint size)
    {
         UInt32 id = pk.getInt();
         bool isOn = (pk.getByte()==1);
         UInt64 call = 0;
         if (!isOn)
         {
             call = pk.getInt64();
         }
         if (Singleton<GameData>.Instance._dPlayerInfo.ContainsKey(id))
         {
             Singleton<GameData>.Instance._dPlayerInfo[id].isOnLine = isOn;
             Singleton<GameData>.Instance._dPlayerInfo[id].offLineTime = call;
         }
         cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_playerOnLineState, id, isOn, call);
         return isOn;
    }

    /// <summary>
    /// Decodes a team with exactly three slots. Pets of other members are fetched by separate
    /// requests, so teamInfo.dPet may still be filling after this method returns.
    /// </summary>
    public structDefine.teamInfo fn_0x33_0x07(ParsePack pk, uint size)
    { 
        bool exits=(pk.getByte()==1) ? true : false;
        if (!exits)
        {
            // When no team exists, nothing else is read and null is returned. Callers that assign
            // the result substitute an empty team for null.
            return null;
        }
        structDefine.teamInfo teamInfo= new structDefine.teamInfo();

        teamInfo.tactical = (dataDefine.TACTICAL)pk.getByte();
        teamInfo.teamId = (pk.getInt());
        teamInfo.des=(pk.getString_word());

        for (Byte i = 0; i < 3; i++)
        {
            structDefine.teamInfo.pInfo p;
            p = new structDefine.teamInfo.pInfo();

            p.pos = pk.getByte();
            p.isPet = ((pk.getByte() == 1) ? true : false);
            // A byte of 1 here means the slot is not an employed member, so isEmployer is the
            // inverse of the byte.
            p.isEmployer = ((pk.getByte() == 1) ? false : true);
            p.objId = pk.getInt();
            // An object id of 0 marks an empty slot. None of the member detail fields are in the
            // body for it, and the slot is added with default values.
            if (p.objId != 0)
            {
                p.vipLv = (Int16)pk.getShort();
                p.vit = pk.getShort();
                p.onLine = ((pk.getByte() == 1) ? true : false);
                p.offLineTime = (pk.getInt64());
                p.job = (dataDefine.JOB)pk.getByte();

                p.lv = pk.getShort();
                p.weaponLight = (dataDefine.WEAPON_LIGHT)pk.getByte();
                p.weaponId = pk.getShort();
                p.headFashionId = pk.getShort();
                p.fashionId = pk.getShort();
                p.fightVal = (UInt32)pk.getInt();
                p.mapid = (UInt32)pk.getInt();
                p.name = (String)pk.getString_word();
            }

            teamInfo.lsPlayerInfo.Add(p);

            if (p.objId != 0)
            {
                
                // For the local player, the pet comes from local role data right away. For other
                // members, it is requested, and the member is added to dPet only when the reply
                // carries a nonzero pet id.
                if (p.objId == Singleton<GameData>.Instance._roleInfo.playerid)
                {
                    var petInfo = Singleton<GameData>.Instance._roleInfo.getFightPet();
                    if (petInfo.id != 0)
                    {
                        teamInfo.dPet.Add(p.objId, petInfo);
                    }
                }
                else
                {
                    sendPack.GetPlayerFightPet(p.objId, true, (s, pc, d) =>
                    {
                        var petInfo = d.fn_0x33_0x09(pc, s);
                        if (petInfo.id != 0)
                        {
                            teamInfo.dPet.Add(p.objId, petInfo);
                        }                        
                        return;
                    });
                }                
            }
        }

        return teamInfo;
    }

    /// <summary>
    /// The leading int is read only to skip it. When the exists byte is 1, the record's objects and
    /// statistics are parsed, then exactly allRound rounds. Without a record it returns null.
    /// </summary>
    public FIGHT.fightRecord fn_0x33_0x08(ParsePack pk, uint size)
    {
        pk.getInt();
        bool isExits = (pk.getByte() == 1) ? true : false;

        FIGHT.fightRecord fRecord = null;
        if (isExits)
        {
            fRecord = FIGHT.fm_fight.parseObject(pk);
            FIGHT.fm_fight.parseStatistics(pk, ref fRecord);
            for (int i = 0; i < fRecord.allRound; i++)
            {
                FightModule.Round round = FIGHT.fm_fight.parseCMD(pk);
                fRecord.lsCmd.Add(round);
            }            
        }
        return fRecord;
    }

    /// <summary>
    /// Decodes another player's fighting pet. Unlike the own-pet decoder, the owner id is read from
    /// the pack, and the self flag, proficiency and aptitude fields are absent.
    /// </summary>
    public structDefine.petInfo fn_0x33_0x09(ParsePack pk, uint size)
    {
        structDefine.petInfo petinfo = new structDefine.petInfo();
        petinfo.playerid = pk.getInt();
        petinfo.id = (UInt32)pk.getInt();
        petinfo.state = (dataDefine.PETSTATE)pk.getByte();
        petinfo.typeId = (UInt16)pk.getShort();
        petinfo.character = (dataDefine.PETCHARACTER)pk.getByte();
        petinfo.useLv = (Int16)pk.getShort();
        petinfo.exp = (Int32)pk.getInt();
        petinfo.star = (Byte)pk.getByte();
        petinfo.grow = (int)pk.getInt()/1000.0f;
        petinfo.activeSkill = (UInt16)pk.getShort();
        // Nine skill shorts are read and keyed 0 to 8, one more slot than the own-pet layout,
        // which uses keys 1 to 8.
        for (Byte i = 0; i < 9; i++)
        {
            petinfo.dicSkill.Add(i, (UInt16)pk.getShort());
        }

        Int16 curLv = Singleton<GameData>.Instance.getPetLv(petinfo.exp);
        petinfo.nextExp = Singleton<GameData>.Instance.getPetNextLvNeedExp(curLv);

        return petinfo;
    }
    /// <summary>
    /// Reads exactly three (id, pet flag, strength) entries. Each is read in full so the pack stays
    /// aligned, but updateFatigue is called only for nonzero ids.
    /// </summary>
    public void fn_0x33_0x0A(ParsePack pk, uint size)
    {
        for (int i = 0; i < 3; i++)
        {
            UInt32 id = pk.getInt();
            bool isPet = pk.getByte() == 1 ? true : false;
            UInt16 vit = (UInt16)pk.getShort();
            if (id != 0)
            {
                Singleton<GameData>.Instance._roleInfo.updateFatigue(id, vit, isPet);
            }
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_getTeamVit);
    }
    /// <summary>
    /// Forwards the chapter progress: chapter, gate, a win flag that is true only for 1, and
    /// exactly six ints in the order received. Nothing is stored.
    /// </summary>
    public void fn_0x33_0x0B(ParsePack pk, uint size)
    {
        Byte chapter = pk.getByte();
        Byte gateIndex = pk.getByte();
        bool winRes=(pk.getByte()==1) ? true : false;
        List<int> lsInt=new List<int>();

        lsInt.Add((Int32)pk.getInt());
        lsInt.Add((Int32)pk.getInt());
        lsInt.Add((Int32)pk.getInt());
        lsInt.Add((Int32)pk.getInt());
        lsInt.Add((Int32)pk.getInt());
        lsInt.Add((Int32)pk.getInt());

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_chapterProgress, chapter, gateIndex, winRes, lsInt);
    }

    /// <summary>
    /// A zero byte ends the handler before the map id is read. Otherwise the role's map id is
    /// updated and fc_roleMove is sent with it.
    /// </summary>
    public bool fn_0x35_0x01(ParsePack pk, uint size)
    {
        bool isMove = pk.getByte() != 0;
        if (Convert.ToInt32(isMove) == 0)
        {
            return false;
        }
        UInt32 mapId = (UInt32)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.mapId.mapId = mapId;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_roleMove, Singleton<GameData>.Instance._roleInfo.mapId);        
        return true;
    }
    /// <summary>
    /// Practice data follows only on success, which updates the count and recalculates attributes.
    /// The stored practice count is returned in either case, so on failure the caller gets the
    /// previous value.
    /// </summary>
    public Int16 fn_0x35_0x02(ParsePack pk, uint size)
    {
        var ok =( Convert.ToInt32(pk.getByte()) == 1);
        if (ok)
        {
            Int16 practiceCnt = (Int16)pk.getShort();
            Singleton<GameData>.Instance._roleInfo.practiceCount = practiceCnt;
            Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_practice, practiceCnt);
        }
        return Singleton<GameData>.Instance._roleInfo.practiceCount;
    }

	/// <summary>
	/// Turns the remaining egg time into an absolute end time, the current timestamp plus the sent
	/// value, and sends fc_eggMaking. Zero is not special-cased here, unlike the login egg message.
	/// </summary>
	public void fn_0x35_0x03(ParsePack pk, uint size) 
    {
        Int64 stotage = (Int32)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.eggMakeEndTime = (Int64)Common.COM.getTimeStamp() + stotage;

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_eggMaking);
	}
	/// <summary>
	/// On success the egg end time is cleared to 0. Nothing is sent on either path.
	/// </summary>
	public void fn_0x35_0x04(ParsePack pk, uint size) 
    {
        bool isGet = Convert.ToInt32(pk.getByte()) == 1;
        if (isGet)
        {
            Singleton<GameData>.Instance._roleInfo.eggMakeEndTime = 0;
        }
	}
	/// <summary>
	/// Builds a new listing for the player's own trade list in the waiting state. Its end time is
	/// now plus the configured trade keep time. It is added to lsTsItem, and fc_tradeSellItem sent,
	/// only after the item info reply arrives.
	/// </summary>
	public void fn_0x35_0x05(ParsePack pk, uint size) 
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }
        structDefine.tradeSelfItem tsf = new structDefine.tradeSelfItem();
        tsf.id = pk.getInt();
        tsf.ic.count = (Int16)pk.getShort();
        tsf.ic.typeId = (UInt16)pk.getShort();
        tsf.price = (Int32)pk.getInt();

        tsf.tState = dataDefine.TRADESTATE.TRADESTATE_WAITING;
        tsf.endTime = COM.getTimeStamp() + Singleton<GameData>.Instance._ldb.getConfigInfo().tradeKeepTime;

        sendPack.GetItemInfo(tsf.id, (item) =>
        {
            tsf.info = item;
            Singleton<GameData>.Instance._roleInfo.lsTsItem.Add(tsf);
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_tradeSellItem, tsf);
        }, false);
	}
	public void fn_0x35_0x06(ParsePack pk, uint size) 
    {
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_employPlayer, isok);
	}
	/// <summary>
	/// Relists an existing listing found by id: the end time restarts at now plus the keep time and
	/// the state returns to waiting. An id not in the list consumes the body and sends nothing.
	/// </summary>
	public void fn_0x35_0x07(ParsePack pk, uint size) 
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }
        UInt32 tableId = (UInt32)pk.getInt();
        for (int i = 0; i < Singleton<GameData>.Instance._roleInfo.lsTsItem.Count; i++)
        {
            if (Singleton<GameData>.Instance._roleInfo.lsTsItem[i].id == tableId)
            {
                Singleton<GameData>.Instance._roleInfo.lsTsItem[i].endTime = COM.getTimeStamp() + Singleton<GameData>.Instance._ldb.getConfigInfo().tradeKeepTime;
                Singleton<GameData>.Instance._roleInfo.lsTsItem[i].tState = dataDefine.TRADESTATE.TRADESTATE_WAITING;

                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_tradeSellItem);
                break;
            }
        }
	}
	/// <summary>
	/// Forwards the result of buying strength for an employed member, with the player id and new
	/// strength. The id and strength are read even on failure.
	/// </summary>
	public void fn_0x35_0x08(ParsePack pk, uint size) 
    {
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        UInt32 playerId = (UInt32)pk.getInt();
        UInt16 vit = (UInt16)pk.getShort();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_buyEmployerVit, isok, playerId, vit);
	}
	/// <summary>
	/// On failure the handler shows a fixed message and stops. On success the listing with the
	/// returned id is removed and sent as fc_tradeGetBack. The loop stops right after RemoveAt, so
	/// the shifted indices are never visited.
	/// </summary>
	public void fn_0x35_0x09(ParsePack pk, uint size) 
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("物品不存在或已售出");
            return;
        }

        UInt32 id = (UInt32)pk.getInt();

        for (int i = 0; i < Singleton<GameData>.Instance._roleInfo.lsTsItem.Count; i++)
        {
            if (Singleton<GameData>.Instance._roleInfo.lsTsItem[i].id == id)
            {
                structDefine.tradeSelfItem tsf = Singleton<GameData>.Instance._roleInfo.lsTsItem[i];
                Singleton<GameData>.Instance._roleInfo.lsTsItem.RemoveAt(i);

                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_tradeGetBack, tsf);
                break;
            }
        } 
	}
	/// <summary>
	/// The result byte is read, but fc_useTacticalBook is sent whatever its value.
	/// </summary>
	public void fn_0x35_0x0A(ParsePack pk, uint size) 
    {
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_useTacticalBook);
	}
	/// <summary>
	/// After a purchase, the cached market entry keeps its remaining count, or is dropped from
	/// _dTiInfo when the count is 0. The command is sent even if the entry was not cached.
	/// </summary>
	public void fn_0x35_0x0B(ParsePack pk, uint size) 
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }


        UInt32 tableid = (UInt32)pk.getInt();
        UInt16 typeId = (UInt16)pk.getShort();
        Byte count = (Byte)pk.getByte();
        if (Singleton<GameData>.Instance._dTiInfo.ContainsKey(tableid))
        {
            if (count > 0)
            {
                Singleton<GameData>.Instance._dTiInfo[tableid].ic.count = count;
            }
            else
            {
                Singleton<GameData>.Instance._dTiInfo.Remove(tableid);
            }
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_tradeBuy, tableid,typeId,(Int16)count);
	}
	/// <summary>
	/// On success the stored trade coin total is set to 0, whatever amount is reported, and that
	/// amount is forwarded.
	/// </summary>
	public void fn_0x35_0x0C(ParsePack pk, uint size) 
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }

        var coins=(Int32)pk.getInt();

        Singleton<GameData>.Instance._roleInfo.tradeCoins = 0;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_tradeTakeCoins, coins);
	}
	/// <summary>
	/// On failure a fixed message is shown. On success the matching listing is marked timed out
	/// rather than removed, so it stays in lsTsItem for a later take-back.
	/// </summary>
	public void fn_0x35_0x0D(ParsePack pk, uint size) 
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("物品不存在或已售出");
            return;
        }

        UInt32 id = (UInt32)pk.getInt();
        for (int i = 0; i < Singleton<GameData>.Instance._roleInfo.lsTsItem.Count; i++)
        {
            if (Singleton<GameData>.Instance._roleInfo.lsTsItem[i].id == id)
            {
                Singleton<GameData>.Instance._roleInfo.lsTsItem[i].tState = dataDefine.TRADESTATE.TRADESTATE_TIMEOUT;

                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_tradePutOff, Singleton<GameData>.Instance._roleInfo.lsTsItem[i]);
                break;
            }
        } 
        return;
	}
	/// <summary>
	/// On success the level entry is added or updated with the same layout as the login entries
	/// (two attribute pairs), and attributes are recalculated. The result is forwarded in both
	/// cases.
	/// </summary>
	public void fn_0x35_0x0E(ParsePack pk, uint size) 
    {
        bool canUp = Convert.ToInt32(pk.getByte()) == 1;
        if (canUp)
        {
            structDefine.qihunInfo.qihunStruct qi;
            qi = new structDefine.qihunInfo.qihunStruct();
            qi.lv = (Byte)pk.getByte();
            qi.typeId = (UInt16)pk.getShort();

            qi.lsAttr = new List<structDefine.equipInfo.ATTR_INFO>();
            qi.lsAttr.Add(new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte()));
            qi.lsAttr.Add(new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte()));

            if (!Singleton<GameData>.Instance._roleInfo.QihunInfo.dQInfo.ContainsKey(qi.lv))
            {
                Singleton<GameData>.Instance._roleInfo.QihunInfo.dQInfo.Add(qi.lv, qi);
            }
            else
            {
                Singleton<GameData>.Instance._roleInfo.QihunInfo.dQInfo[qi.lv] = qi;
            }
            Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_xifuQihun, canUp);
	}
	/// <summary>
	/// On success the sign-in index advances by one locally, and the two returned shorts are
	/// forwarded. The seven-day reward list is left unchanged.
	/// </summary>
	public void fn_0x35_0x0F(ParsePack pk, uint size) 
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }

        UInt16 c= (UInt16)pk.getShort();
        Int16 vipExp = (Int16)pk.getShort();

        Singleton<GameData>.Instance._roleInfo.signinInfo.index++;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_signin,c,vipExp);
	}
	/// <summary>
	/// On success, forwards one (type id, count) pair as fc_materSync.
	/// </summary>
	public void fn_0x35_0x10(ParsePack pk, uint size) 
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }
        structDefine.itemCount ic=new structDefine.itemCount();
        ic.typeId = (UInt16)pk.getShort();
        ic.count = (Int16)pk.getShort();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_materSync, ic);    
	}
	/// <summary>
	/// All three fields are read whatever the result. The command argument order is money, coins,
	/// result, which differs from the wire order.
	/// </summary>
	public void fn_0x35_0x11(ParsePack pk, uint size) 
    {
        var okBuy = Convert.ToInt32(pk.getByte()) == 1;
        var money = (Int32)pk.getInt();
        var coins = (UInt16)pk.getShort();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_buyCoins, money, coins, okBuy);
	}
	public void fn_0x35_0x12(ParsePack pk, uint size) 
    { 
        bool buyStrength = Convert.ToInt32(pk.getByte()) == 1;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_buyStrengh, buyStrength);
	}
	public void fn_0x35_0x13(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_weaponStrengthen, isok);
	}
	/// <summary>
	/// A successful reset adds one to the local reset counter that the role data message set. A
	/// failure leaves it unchanged.
	/// </summary>
	public void fn_0x35_0x14(ParsePack pk, uint size) 
    { 
        bool isOk = Convert.ToInt32(pk.getByte()) ==1;
        if (isOk)
        {
            Singleton<GameData>.Instance._roleInfo.weaponResetAttr++;
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_weaponResetAttr, true);
        }
        else
        {
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_weaponResetAttr, false);
        }
    }
	/// <summary>
	/// On success, forwards the slot with a byte-counted list of (type id, count) pairs produced by
	/// the breakdown.
	/// </summary>
	public void fn_0x35_0x15(ParsePack pk, uint size) 
    { 
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }

        List<structDefine.itemCount> lsItemCnt = new List<structDefine.itemCount>();
        UInt16 slot = (UInt16)pk.getShort();
        Byte count = (Byte)pk.getByte();
        for (Byte i = 0; i < count; i++)
        {
            structDefine.itemCount icTmp = new structDefine.itemCount();
            icTmp.typeId =(UInt16)pk.getShort();
            icTmp.count = (Int16)pk.getShort();
            lsItemCnt.Add(icTmp);
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_analyWeapon, slot, lsItemCnt);
	}
	/// <summary>
	/// A failure sends fc_equipMake with false and nothing else. Success adds level, category and
	/// type, in that order.
	/// </summary>
	public void fn_0x35_0x16(ParsePack pk, uint size) 
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_equipMake, false);
            return;
        }

        UInt16 lv = (UInt16)pk.getShort();
        UInt16 category= (UInt16)pk.getShort();
        Byte type = (Byte)pk.getByte();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_equipMake, true, lv, category, type);
	}
	/// <summary>
	/// On success, the reward list is forwarded as a short-counted list of (type id, count) pairs.
	/// The work record stored in GameData is left unchanged.
	/// </summary>
	public void fn_0x35_0x17(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        if (!isok)
            return;
        UInt16 count = (UInt16)pk.getShort();
        List<structDefine.itemCount> tmp = new List<structDefine.itemCount>();
        for (int i = 0; i < count; i++)
        {
            structDefine.itemCount ic=new structDefine.itemCount();
            ic.typeId = (UInt16)pk.getShort();
            ic.count = (Int16)pk.getShort();
            tmp.Add(ic);
        }

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_getWorkReward, tmp);
	}
	/// <summary>
	/// On success, the new coefficient replaces the stored one and a bare fc_useQiHunStone is sent.
	/// </summary>
	public void fn_0x35_0x18(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        if (!isok)
            return;

        UInt32 coefficient = (UInt32)pk.getInt();

        Singleton<GameData>.Instance._roleInfo.QihunInfo.coefficient = coefficient;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_useQiHunStone);
	}
	/// <summary>
	/// Only the result byte is consumed. No state changes and nothing is sent.
	/// </summary>
	public void fn_0x35_0x19(ParsePack pk, uint size) 
    { 
        bool success = Convert.ToInt32(pk.getByte()) != 0;
        if (!success)
        {
            return;
        }
    }
	/// <summary>
	/// On success, the six stats are replaced, read in the order vit, mag, str, agi, feat, lucky.
	/// Attributes are recalculated, and fc_roleLvup carries the experience needed at the current
	/// level. Returns whether the level-up was accepted.
	/// </summary>
	public bool fn_0x35_0x1A(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (isok)
        {
            Singleton<GameData>.Instance._roleInfo.vit = (float)pk.getFloat();
            Singleton<GameData>.Instance._roleInfo.mag = (float)pk.getFloat();
            Singleton<GameData>.Instance._roleInfo.str = (float)pk.getFloat();
            Singleton<GameData>.Instance._roleInfo.agi = (float)pk.getFloat();
            Singleton<GameData>.Instance._roleInfo.feat = (float)pk.getFloat();
            Singleton<GameData>.Instance._roleInfo.lucky = (float)pk.getFloat();

            Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();

            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_roleLvup, Singleton<GameData>.Instance.getLvUpNeedExp(Singleton<GameData>.Instance._roleInfo.lv));
            return true;
        }
        return false;
	}
	/// <summary>
	/// On success the slot byte is turned into a skill id for the current job. The level is then
	/// set through the indexer, which adds the id when it is missing instead of throwing.
	/// </summary>
	public void fn_0x35_0x1B(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
        Byte slot = (Byte)pk.getByte();
        Int16 curLv = (Int16)pk.getShort();
        UInt16 skillId = Singleton<GameData>.Instance.getSkillId(Singleton<GameData>.Instance._roleInfo.job, slot);
        
        Singleton<GameData>.Instance._roleInfo.dSkillInfo[skillId]=curLv;

        Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_skillLvup, skillId, curLv);
	}
	public void fn_0x35_0x1C(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_cancelPvp);
	}
    /// <summary>
    /// Returns the mail id on success and 0 on failure. fc_mailIsRead is sent only when the mail is
    /// cached locally.
    /// </summary>
    public UInt32 fn_0x35_0x1D(ParsePack pk, uint size)
    {
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return 0;
        }

        UInt32 mailId = (UInt32)pk.getInt();

        if (Singleton<GameData>.Instance._roleInfo.dMail.ContainsKey(mailId))
        {
            Singleton<GameData>.Instance._roleInfo.dMail[mailId].isRead = true;
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_mailIsRead, mailId);
        }
        return mailId;
	}
	/// <summary>
	/// On success the mail is removed, and fc_mailDel sent, only if it is present in dMail.
	/// </summary>
	public void fn_0x35_0x1E(ParsePack pk, uint size) 
    {
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }

        UInt32 mailId = (UInt32)pk.getInt();

        if (Singleton<GameData>.Instance._roleInfo.dMail.ContainsKey(mailId))
        {
            Singleton<GameData>.Instance._roleInfo.dMail.Remove(mailId);
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_mailDel, mailId);
        }
	}
	public void fn_0x35_0x1F(ParsePack pk, uint size)
    {
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_intoPvp);
	}
	public void fn_0x35_0x20(ParsePack pk, uint size) 
    {
        bool isOk = pk.getByte() != 0;
        if (!isOk)
        {
            return;
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_sportsFight);
	}
	public void fn_0x35_0x21(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_sellItem);
	}
	public void fn_0x35_0x22(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }

        structDefine.itemCount ic = new structDefine.itemCount();
        ic.typeId = (UInt16)pk.getShort();
        ic.count = (Int16)pk.getShort();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_buyItem, ic);
	}
	/// <summary>
	/// Forwards the result and the room id. Both are read on either outcome.
	/// </summary>
	public void fn_0x35_0x23(ParsePack pk, uint size) 
    {
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        UInt32 roomId = (UInt32)pk.getInt();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_leaveFightRoom, isok, roomId);
	}
	/// <summary>
	/// Attributes are recalculated even when the quality-up failed, and then the result is
	/// forwarded.
	/// </summary>
	public void fn_0x35_0x24(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_equipQualityUp, isok);
	}
    /// <summary>
    /// Same pattern as quality-up: recalculate, then forward the result of moving quality.
    /// </summary>
    public void fn_0x35_0x25(ParsePack pk, uint size)
    {
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_equipQualityMove, isok);
    }
    /// <summary>
    /// On success the local player's team is built locally rather than fetched. The team id is the
    /// player id, the player sits in position 1 with current appearance and fight value, and
    /// positions 2 and 3 hold empty slots. The player's fighting pet is registered under the player
    /// id.
    /// </summary>
    public bool fn_0x35_0x26(ParsePack pk, uint size)
    {
        var isOk = pk.getByte() != 0;

        if (!isOk)
        {
            return false;
        }
        getRoleInfo rInfo = Singleton<GameData>.Instance._roleInfo;
        var tlDes = pk.getString_word();
        rInfo.teamInfo.teamId = Singleton<GameData>.Instance._roleInfo.playerid;
        rInfo.teamInfo.des = tlDes;

        // createPinfo is called once for each appearance field, so each call builds a new snapshot
        // of the role. All values come from the same unchanged role data here.
        rInfo.teamInfo.lsPlayerInfo.Add(
            new structDefine.teamInfo.pInfo(rInfo.playerid, 1, false, false, Singleton<GameData>.Instance.getVipLv(), (UInt16)rInfo.strength, true, 0,
            0, rInfo.job, (UInt16)rInfo.lv, rInfo.createPinfo().wLight, rInfo.createPinfo().weapon,
            rInfo.createPinfo().ornament, rInfo.createPinfo().fashion, (uint)rInfo.createPinfo().fightVal, rInfo.mapId.mapId, rInfo.name));
        rInfo.teamInfo.lsPlayerInfo.Add(
            new structDefine.teamInfo.pInfo(0, 2, false, false, 0, 0, false, 0,
            0, dataDefine.JOB.JOB_NONE, 0, dataDefine.WEAPON_LIGHT.LIGHT_NONE, 0, 0, 0, 0, 0, null));
        rInfo.teamInfo.lsPlayerInfo.Add(
            new structDefine.teamInfo.pInfo(0, 3, false, false, 0, 0, false, 0,
            0, dataDefine.JOB.JOB_NONE, 0, dataDefine.WEAPON_LIGHT.LIGHT_NONE, 0, 0, 0, 0, 0, null));
        rInfo.teamInfo.dPet.Add(rInfo.playerid, rInfo.getFightPet());

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_selfTeam , Singleton<GameData>.Instance._roleInfo.teamInfo);

        return true;
    }
	/// <summary>
	/// Only the result byte is consumed, and no state or command follows.
	/// </summary>
	public void fn_0x35_0x27(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }

    }

    /// <summary>
    /// Only the result byte is consumed, and no state or command follows.
    /// </summary>
    public void fn_0x35_0x28(ParsePack pk, uint size) 
    {
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }

    }

	/// <summary>
	/// Only the result byte is consumed, and no state or command follows.
	/// </summary>
	public void fn_0x35_0x29(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
    }
	/// <summary>
	/// On failure a fixed message is shown and false is returned. Success returns true without
	/// sending anything.
	/// </summary>
	public bool fn_0x35_0x2A(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("玩家已加入其他队伍");
            return false;
        }
        return true;
	}
	/// <summary>
	/// On success a bare fc_saveSingleTeam is sent, and the stored solo lineup is left unchanged.
	/// </summary>
	public void fn_0x35_0x2B(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_saveSingleTeam);
	}
	/// <summary>
	/// Only the result byte is consumed, and no state or command follows.
	/// </summary>
	public void fn_0x35_0x2C(ParsePack pk, uint size) { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }

    }
	/// <summary>
	/// Only the result byte is consumed, and no state or command follows.
	/// </summary>
	public void fn_0x35_0x2D(ParsePack pk, uint size) 
    { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
    }
	/// <summary>
	/// Returns true for any nonzero result byte.
	/// </summary>
	public bool fn_0x35_0x2E(ParsePack pk, uint size) 
    {
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        return isok;
    }
	/// <summary>
	/// Returns true for any nonzero result byte.
	/// </summary>
	public bool fn_0x35_0x2F(ParsePack pk, uint size) 
    { 
        bool isok = pk.getByte() != 0;
        return isok;
    }
	/// <summary>
	/// Only the result byte is consumed, and no state or command follows.
	/// </summary>
	public void fn_0x35_0x30(ParsePack pk, uint size) { 
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
    }
    /// <summary>
    /// Returns true only for a byte of exactly 1.
    /// </summary>
    public bool fn_0x35_0x31(ParsePack pk, uint size) 
    {
        bool isok = pk.getByte() == 1;
        return isok;
    }
	public void fn_0x35_0x32(ParsePack pk, uint size) 
    {
        //物品 使用
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        if (!isok)
        {
            return;
        }
        // The returned items are forwarded only when their byte count is nonzero. A successful use
        // with no items sends nothing.
        byte cnt = pk.getByte();
        if (cnt != 0)
        {
            List<structDefine.itemCount> retItems = new List<structDefine.itemCount>();
            for (int i = 0; i < cnt; i++)
            {
                structDefine.itemCount ic = new structDefine.itemCount();
                ic.typeId= (UInt16)pk.getShort();
                ic.count = (Int16)pk.getShort();
                retItems.Add(ic);
            }
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_useItem, retItems);
        }
	}
	/// <summary>
	/// All three fields are read unconditionally, and the result is forwarded as a bool that is
	/// true only for 1.
	/// </summary>
	public void fn_0x35_0x33(ParsePack pk, uint size)
    {
        Byte isOk = pk.getByte();
        UInt32 petId = pk.getInt();
        Byte exp = pk.getByte();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_petUseBook, (isOk==1), petId, exp);
    }
    public void fn_0x35_0x34(ParsePack pk, uint size) { 
        //宠物使用
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }

        // On success the pet's full info is fetched again and decoded with the own-pet layout. The
        // cached entry is replaced, and fc_petUseItem sent, only if that pet is still in dPet when
        // the reply arrives.
        UInt32 petId = pk.getInt();
        UInt16 typeId = (UInt16)pk.getShort();
        UInt16 useCoune = (UInt16)pk.getShort();
        sendPack.GetPetInfo(petId, false, (s,p,d)=>{
            var petInfo = d.fn_0x33_0x02(p, s);
            if (Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(petId))
            {
                Singleton<GameData>.Instance._roleInfo.dPet[petId] = petInfo;
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_petUseItem, petInfo, typeId, useCoune);
            }            
            return;
        });
    }
    public void fn_0x35_0x35(ParsePack pk, uint size)
    {
        //宠物解锁技能
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
        // On success, forwards the pet id and the unlocked slot index without touching the cached
        // pet. The refreshed skill list arrives separately, through the pet skill push.
        UInt32 petId = pk.getInt();
        Byte selfSkillIdx = pk.getByte();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_petUnlockSkill, petId, selfSkillIdx);
    }
    public void fn_0x35_0x36(ParsePack pk, uint size) { 
        //宠物遗忘技能
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
        // Refreshes the pet after forgetting a skill. As with item use, the update and
        // fc_petForgetSkill happen only if the pet is still cached when the reply arrives.
        var petId = pk.getInt();
        var slot = pk.getByte();
        sendPack.GetPetInfo(petId, false, (s, p, d) =>
        {
            var petInfo = d.fn_0x33_0x02(p, s);
            if (Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(petId))
            {
                Singleton<GameData>.Instance._roleInfo.dPet[petId] = petInfo;
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_petForgetSkill, petId, slot);
            }
            return;
        });
    }
    public void fn_0x35_0x37(ParsePack pk, uint size) { 
        //宠物放生
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
        // On success only a bare fc_releasePet is sent. The pet is removed from dPet by the
        // separate pet removal push.
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_releasePet);
    }
    public void fn_0x35_0x38(ParsePack pk, uint size) { 
        //宠物升星
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
        // The pet's pre-upgrade record is captured before the refresh is requested, so listeners
        // get both the old and the new record. The indexer throws KeyNotFoundException if the pet
        // id is not already in dPet.
        var petId = pk.getInt();
        structDefine.petInfo oldInfo = Singleton<GameData>.Instance._roleInfo.dPet[petId];
        sendPack.GetPetInfo(petId, false, (s, p, d) =>
        {
            var petInfo = d.fn_0x33_0x02(p, s);
            if (Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(petId))
            {
                Singleton<GameData>.Instance._roleInfo.dPet[petId] = petInfo;
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_petUpStar, petInfo,oldInfo);
            }
            return;
        });
    }
    /// <summary>
    /// On failure it returns the enum value 0 and sends nothing. On success the effect byte is cast
    /// to the enum, forwarded and returned.
    /// </summary>
    public dataDefine.E_TREASURE_EFFECT fn_0x35_0x39(ParsePack pk, uint size) 
    {
        //寻宝
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return 0;
        }
        dataDefine.E_TREASURE_EFFECT treasureType = (dataDefine.E_TREASURE_EFFECT)pk.getByte();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_digTreasure, treasureType);
        return treasureType;
    }
    public void fn_0x35_0x3A(ParsePack pk, uint size) { 
        //重置 封魔塔
        
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }

        // On success, forwards the reset chapter and position without storing them.
        byte chapter = pk.getByte();
        byte idx = pk.getByte();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_resetTower, chapter, idx);
    }
    public void fn_0x35_0x3B(ParsePack pk, uint size)
    {
        //领取 邮件物品
        if (Convert.ToInt32(pk.getByte()) == 0)
        {
            return;
        }
        // On success the mail is dropped from dMail if present, and the mail id with its claimed
        // item is forwarded even if the mail was not cached.
        UInt32 mailId = pk.getInt();
        structDefine.itemCount ic = new structDefine.itemCount(pk.getShort(), (Int16)pk.getShort());
        if (Singleton<GameData>.Instance._roleInfo.dMail.ContainsKey(mailId))
        {
            Singleton<GameData>.Instance._roleInfo.dMail.Remove(mailId);
        }

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_takeMailItem, mailId, ic);
    }

	/// <summary>
	/// Same add-or-update of the guide step as the login guide message, but it returns nothing.
	/// </summary>
	public void fn_0x35_0x3C(ParsePack pk, uint size) 
    {
        var type = (dataDefine.NEWGUIDE_TYPE)pk.getByte();
        if (Singleton<GameData>.Instance._roleInfo.dNewGuideIndex.ContainsKey(type))
        {
            Singleton<GameData>.Instance._roleInfo.dNewGuideIndex[type] = pk.getByte();
        }
        else
        {
            Singleton<GameData>.Instance._roleInfo.dNewGuideIndex.Add(type, pk.getByte());
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.gd_newGuideInfo, Singleton<GameData>.Instance._roleInfo.dNewGuideIndex);
	}
	/// <summary>
	/// On success it reads four ints and a byte-counted item list. The command arguments are
	/// ordered gate, count, cBCnt, items, chapter, with chapter moved to the end.
	/// </summary>
	public void fn_0x35_0x3D(ParsePack pk, uint size) 
    {
        bool isOk=((pk.getByte()!=0)?true:false);
        if (isOk)
        {
            var chapter=(uint)pk.getInt();
            var gate=(uint)pk.getInt();
            var count=(uint)pk.getInt();
            var cBCnt = (uint)pk.getInt();
            Byte cnt = pk.getByte();
            List<structDefine.itemCount> ss = new List<structDefine.itemCount>();
            for (Byte i = 0; i < cnt; i++)
            {
                var itemCnt = new structDefine.itemCount(pk.getShort(), (Int16)pk.getShort());
                ss.Add(itemCnt);
            }

            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_gateSweep, gate, count, cBCnt, ss, chapter);
        }
	}
	/// <summary>
	/// Only the result byte is consumed, and no state or command follows.
	/// </summary>
	public void fn_0x35_0x3E(ParsePack pk, uint size) 
    {
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
	}
	/// <summary>
	/// When the result is 1, the returned task id is registered as a Branch task and the number of
	/// takeable tasks is updated. Otherwise nothing else is read.
	/// </summary>
	public void fn_0x35_0x3F(ParsePack pk, uint size)
    {
        bool isok = pk.getByte() == 1; 
        if (isok)
        {
            var taskId=(UInt16)pk.getShort();
            Singleton<GameData>.Instance._roleInfo.taskMgr.NewTask(taskId, Task.TaskType.Branch);

            var getCnt=pk.getShort();
            Singleton<GameData>.Instance._roleInfo.taskMgr.CanGetCnt = getCnt;
        }
	    
	}
	/// <summary>
	/// On success a TaskFinishArgs carrying only the task id is built and handed to the task
	/// manager.
	/// </summary>
	public void fn_0x35_0x40(ParsePack pk, uint size)
    {
        bool isok = Convert.ToInt32(pk.getByte()) != 0;
        if (!isok)
        {
            return;
        }
        UInt16 taskID=(UInt16)pk.getShort();
        Task.TaskFinishArgs arg=new Task.TaskFinishArgs();
        arg.taskID = taskID;
        Singleton<GameData>.Instance._roleInfo.taskMgr.FinishTask(arg);
    }
	/// <summary>
	/// Forwards the result, count and id of the boss room request. All three are read on either
	/// outcome.
	/// </summary>
	public void fn_0x35_0x41(ParsePack pk, uint size) 
    {
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        UInt16 count = (UInt16)pk.getShort();
        UInt32 id = (UInt32)pk.getInt();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_reqBossRoom, isok, count, id);
	}
	/// <summary>
	/// Returns true only for a byte of exactly 1.
	/// </summary>
	public bool fn_0x35_0x42(ParsePack pk, uint size) { 
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        return isok;
    }
	/// <summary>
	/// Returns true only for a byte of exactly 1.
	/// </summary>
	public bool fn_0x35_0x43(ParsePack pk, uint size)
    {
        bool isok = Convert.ToInt32(pk.getByte()) == 1;
        return isok;
    }
	/// <summary>
	/// Returns true for any nonzero result byte.
	/// </summary>
	public bool fn_0x35_0x44(ParsePack pk, uint size) { 
        bool isok = pk.getByte() != 0;
        return isok;
    }

    /// <summary>
    /// The item list is read and forwarded whatever the result, so a failed chapter box still sends
    /// its (possibly empty) list.
    /// </summary>
    public void fn_0x35_0x45(ParsePack pk, uint size)
    {
        bool isOK  = (pk.getByte() == 1) ? true : false;
        Byte cnt = pk.getByte();
        List<structDefine.itemCount> ss = new List<structDefine.itemCount>();
        for (Byte i = 0; i < cnt; i++)
        {
            structDefine.itemCount tmp=new structDefine.itemCount();
            tmp.typeId = (UInt16)pk.getShort();
            tmp.count = (Int16)pk.getShort();
            ss.Add(tmp);
        }
        
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_openChapterBox, isOK, ss);
    }
    /// <summary>
    /// The answered count is stored whatever the result flag. Score and combo are forwarded, and
    /// the flag itself is not used.
    /// </summary>
    public void fn_0x35_0x46(ParsePack pk, uint size)
    {
        bool ok = (pk.getByte() == 1) ? true : false;
        
        UInt32 rQuesCnt = (UInt32)pk.getInt();
        Int32 Score = (Int32)pk.getInt();
        Int16 combo = (Int16)pk.getShort();

        Singleton<GameData>.Instance._roleInfo.dayTask.dayAnsweredConut = (int)rQuesCnt;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_dayAnswer, Score, combo);
    }
    /// <summary>
    /// On success the usable time and position are stored. A gift flag then selects the body
    /// layout: a gift carries a board id byte plus a byte-counted item list, while otherwise a
    /// single (type id, count) pair follows. Listeners receive either a list or a single pair as
    /// the last argument.
    /// </summary>
    public  void fn_0x35_0x47(ParsePack pk, uint size)
    {
        bool isok=(pk.getByte()==1)?true:false;
        if (isok)
        {
            int needTimeS=(int)pk.getInt();
            Singleton<GameData>.Instance._roleInfo.checkerboardInfo.canUseTime = needTimeS;
            Byte cnt=pk.getByte();
            int idx=(int)pk.getInt();
            Singleton<GameData>.Instance._roleInfo.checkerboardInfo.curIdx = idx;
            bool isGift = (pk.getByte() == 1) ? true : false;
            if (isGift)
            {
                Singleton<GameData>.Instance._roleInfo.checkerboardInfo.checkerboardId = pk.getByte();
                Byte cnt2 = pk.getByte();
                List<structDefine.itemCount> ss = new List<structDefine.itemCount>();
                for (int i = 0; i < cnt2; i++)
                {
                    structDefine.itemCount tmp=new structDefine.itemCount();
                    tmp.typeId=(UInt16)pk.getShort();
                    tmp.count=(Int16)pk.getShort();
                    ss.Add(tmp);
                }
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_throwTheDice, needTimeS, cnt, isGift, ss);
            }
            else
            {
                structDefine.itemCount ic=new structDefine.itemCount();
                ic.typeId=(UInt16)pk.getShort();
                ic.count=(Int16)pk.getShort();
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_throwTheDice, needTimeS, cnt, isGift, ic);
            }    
        }
        
    }

    /// <summary>
    /// On success the new usable time replaces the stored one and a bare fc_buyDice is sent.
    /// </summary>
    public void fn_0x35_0x48(ParsePack pk, uint size)
    {
        bool ok=(pk.getByte()==1)?true:false;
        if (ok)
        {
            Singleton<GameData>.Instance._roleInfo.checkerboardInfo.canUseTime = (int)pk.getInt();
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_buyDice);
        }        
    }

    /// <summary>
    /// On success it stores the new start time, escort count, plundered count and escort type in
    /// that order, then sends fc_getDartbox.
    /// </summary>
    public void fn_0x35_0x49(ParsePack pk, uint size) 
    {
        bool ok = (pk.getByte() == 1) ? true : false;
        if (ok)
        {
            Singleton<GameData>.Instance._roleInfo.escortInfo.startTime = pk.getInt64();
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartCount = pk.getByte();
            Singleton<GameData>.Instance._roleInfo.escortInfo.plunderedCount = pk.getByte();
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartType = pk.getByte();

            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_getDartbox);
        }
    }

    /// <summary>
    /// The start time is cleared whatever the result. On success the new escort type and count
    /// replace the stored ones.
    /// </summary>
    public void fn_0x35_0x4A(ParsePack pk, uint size)
    {
        bool ok = (pk.getByte() == 1) ? true : false;
        Singleton<GameData>.Instance._roleInfo.escortInfo.startTime = 0;
        if (ok)
        {
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartType = pk.getByte();
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartCount = pk.getByte(); 
        }
        // The run counter for the current escort type is increased even when the result failed,
        // using whichever type is stored. Types 0, 1 and 2 match counters A, B and C, and any
        // other value changes nothing.
        switch (Singleton<GameData>.Instance._roleInfo.escortInfo.dartType)
        {
            case 0:
                Singleton<GameData>.Instance._roleInfo.escortInfo.dartATime++;
                break;
            case 1:
                Singleton<GameData>.Instance._roleInfo.escortInfo.dartBTime++;
                break;
            case 2:
                Singleton<GameData>.Instance._roleInfo.escortInfo.dartCTime++;
                break;
            default:
                break;
        }		
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_finishDartbox, ok);
    }

    /// <summary>
    /// Both branches send the same command. Only a failed request carries the escort type and
    /// count, which then replace the stored values.
    /// </summary>
    public void fn_0x35_0x4B(ParsePack pk, uint size)
    {
        bool dartFightSuccess = (pk.getByte() == 1) ? true : false;
        if (dartFightSuccess)
        {
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_requestDartFight);
        }
        else
        {
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartType = pk.getByte();
            Singleton<GameData>.Instance._roleInfo.escortInfo.dartCount = pk.getByte();
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_requestDartFight);
        }
    }

    /// <summary>
    /// The remaining plunder count is rebuilt from the configured maximum minus the reported count
    /// whatever the result. For example, a maximum of 5 with 4 plundered leaves 1.
    /// </summary>
    public void fn_0x35_0x4C(ParsePack pk, uint size)
    {
        bool ok = (pk.getByte() == 1) ? true : false;
        Byte pCnt = pk.getByte();

        Singleton<GameData>.Instance._roleInfo.escortInfo.canPlunderCount = ((byte)(Singleton<GameData>.Instance.getMaxPlunderDartCount() - pCnt));

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_plunderDart, ok, pCnt);
    }
    
    /// <summary>
    /// The six stats are replaced whatever the result, but in the order str, mag, vit, agi, feat,
    /// lucky, which differs from the login and level-up layouts. No attribute recalculation runs
    /// here.
    /// </summary>
    public void fn_0x35_0x4D(ParsePack pk, uint size)
    {
        var isOk = (pk.getByte() == 1) ? true : false;
        Singleton<GameData>.Instance._roleInfo.str = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.mag = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.vit = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.agi = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.feat = (float)pk.getFloat();
        Singleton<GameData>.Instance._roleInfo.lucky = (float)pk.getFloat();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_roleAttrPoints, isOk);
    }
    /// <summary>
    /// The box index is 1-based, so box 1 is stored at list index 0, and the flag is written even
    /// when the purchase failed. An index of 0, or one past the list, would throw.
    /// </summary>
    public void fn_0x35_0x4E(ParsePack pk, uint size)
    {
        var isok=(pk.getByte()==1)?true:false;
        Byte boxIndex = pk.getByte();
        Singleton<GameData>.Instance._roleInfo.lsVIPBoxInfo[boxIndex-1] = isok ? true : false;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_buyVIPBox,isok,boxIndex);
    }
    /// <summary>
    /// The order count for the ratio is added or updated whatever the result. Only the result is
    /// forwarded, so listeners read the order from GameData.
    /// </summary>
    public void fn_0x35_0x4F(ParsePack pk, uint size)
    {
        var isok=(pk.getByte()==1)?true:false;
        Int32 ratio = (Int32)pk.getInt();
        var cnt = (UInt16)pk.getShort();

        if (Singleton<GameData>.Instance._roleInfo.coinOrderInfo.dCoinOrders.ContainsKey(ratio))
        {
            Singleton<GameData>.Instance._roleInfo.coinOrderInfo.dCoinOrders[ratio].count = cnt;
        }
        else
        {
            Singleton<GameData>.Instance._roleInfo.coinOrderInfo.dCoinOrders.Add(ratio,
                new structDefine.coinOrderInfo.coinOrderStruct()
                {
                    ratio = ratio,
                    count = cnt
                }
                );
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_sellCoins, isok);
    }
    /// <summary>
    /// The order at that ratio is removed whatever the result, and the result is then forwarded.
    /// </summary>
    public void fn_0x35_0x50(ParsePack pk, uint size)
    {
        var isok=(pk.getByte()==1)?true:false;
        Int32 ratio=(Int32)pk.getInt();

        if (Singleton<GameData>.Instance._roleInfo.coinOrderInfo.dCoinOrders.ContainsKey(ratio))
        {
            Singleton<GameData>.Instance._roleInfo.coinOrderInfo.dCoinOrders.Remove(ratio);
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_getBackCoinOrder, isok);
    }

    /// <summary>
    /// Box types 1 to 3 mark the matching world boss box as claimed, even when the result failed.
    /// Any other type changes nothing but is still forwarded.
    /// </summary>
    public void fn_0x35_0x51(ParsePack pk, uint size)
    { 
        var isok = (pk.getByte() == 1) ? true : false;
        Byte type=pk.getByte();
        switch (type)
        {
            case 1:
                Singleton<GameData>.Instance._roleInfo.worldBossInfo.isBox1 = true;
                break;
            case 2:
                Singleton<GameData>.Instance._roleInfo.worldBossInfo.isBox2 = true;
                break;
            case 3:
                Singleton<GameData>.Instance._roleInfo.worldBossInfo.isBox3 = true;
                break;
            default:
                break;
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_getWorldBossBox, isok, type);
    }

    /// <summary>
    /// Only on success is the rank reward marked received, and the short-counted item list read and
    /// forwarded. On failure nothing is sent.
    /// </summary>
    public void fn_0x35_0x52(ParsePack pk, uint size)
    {
        List<structDefine.itemCount> items=new List<structDefine.itemCount>();
        var isok=(pk.getByte()==1)?true:false;
        if (isok)
        {
            Singleton<GameData>.Instance._roleInfo.worldBossInfo.isReceived = true;
            UInt16 cnt = pk.getShort();
            for (int i = 0; i < cnt; i++)
            {
                structDefine.itemCount itemCnt=new structDefine.itemCount();
                itemCnt.typeId = pk.getShort();
                itemCnt.count = (Int16)pk.getShort();
                items.Add(itemCnt);
            }
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_getWorldBossRank, items);
        }
    }

    /// <summary>
    /// The fight count is stored whatever the result, and both values are forwarded.
    /// </summary>
    public void fn_0x35_0x53(ParsePack pk, uint size)
    {
        var ok=(pk.getByte()==1)?true:false;
        Byte cnt=(Byte)pk.getByte();
        Singleton<GameData>.Instance._roleInfo.worldBossInfo.fightCount = cnt;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_worldBossFight, ok, cnt);
    }

    public void fn_0x35_0xF0(ParsePack pk, uint size)
    {
        //服务器确认交换成功
        bool firstConfirm = (pk.getByte() == 1) ? true : false;
        dataDefine.ACTIVEEXCHANGE actType = (dataDefine.ACTIVEEXCHANGE)pk.getByte();

        // Only the dice exchange changes local state, adding one to the usable time. Every
        // exchange type is forwarded with the first-confirm flag.
        switch (actType)
        {
            case dataDefine.ACTIVEEXCHANGE.DICE:
                Singleton<GameData>.Instance._roleInfo.checkerboardInfo.canUseTime++;
                break;
            default:
                break;
        }

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_activeExchange, firstConfirm, actType);
    }
    /// <summary>
    /// Sets coins and tells listeners, unlike the silent coin setter used at login.
    /// </summary>
    public void fn_0x37_0x01(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.coins = (Int32)pk.getInt();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_coins,Singleton<GameData>.Instance._roleInfo.coins);
    }
    /// <summary>
    /// Items count only when their slot is in dItem, and unknown slots are ignored. The new count
    /// is written and sent as nf_itemCount before any removal, so listeners see the zero count
    /// first.
    /// </summary>
    public void fn_0x37_0x02(ParsePack pk, uint size)
    {
        UInt16 slot=(UInt16)pk.getShort();
        var cnt=(Int16)pk.getShort();
        if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(slot))
        {
            Singleton<GameData>.Instance._roleInfo.dItem[slot].itemCount.count=cnt;
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_itemCount, Singleton<GameData>.Instance._roleInfo.dItem[slot]); 		
        
            // A count of 0 or less removes the slot, recalculates attributes and sends nf_itemDel.
            // A negative count also writes a log line.
            if (cnt <= 0)
            {
                Singleton<GameData>.Instance._roleInfo.dItem.Remove(slot);
                if (cnt < 0)//防止情况 服务器bug
                {
                    Debug.Log("后端发生严重错误id"+slot+"个数小于0，后端请检查3702包数据");
                }
                Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_itemDel, slot);  
            }
        }
    }
    public void fn_0x37_0x03(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.sports.num=(int)pk.getInt();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_sportsNum, Singleton<GameData>.Instance._roleInfo.sports.num);		
    }
    /// <summary>
    /// Builds an item for a slot from the flag-driven layout. Equipment has its count fixed at 1
    /// and reads its job, level, four attribute pairs, quality, maker and price. A plain item reads
    /// count and price, then a trailing special int. The object initializer runs left to right, so
    /// the reads happen in the written order.
    /// </summary>
    public void fn_0x37_0x04(ParsePack pk, uint size)
    {
        UInt16 slot=(UInt16)pk.getShort();
        var isEquip=(pk.getByte()==1)?true:false;
        dataDefine.ITEMTYPE iType=(dataDefine.ITEMTYPE)pk.getByte();
        UInt16 realTypeId = (UInt16)pk.getShort();

        structDefine.itemInfo item;
        if (isEquip)
        {
            item=new structDefine.equipInfo()
                {
                    slot=slot,
                    isEquip=isEquip,
                    iType=iType,
                    itemCount={
                        typeId=realTypeId,
                        count=1
                    },
                    job = (dataDefine.JOB)pk.getByte(),
                    lv=(Int16)pk.getShort(),
                    base_attr1 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte()),
                    base_attr2 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte()),
                    attr1 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte()),
                    attr2 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte()),
                    qualityLv = pk.getShort(),
                    maker = pk.getString_word(),
                    price = (Int32)pk.getInt()
                };
        }
        else
        {
            item = new structDefine.itemInfo()
            {
                slot = slot,
                isEquip=isEquip,
                iType=iType,
                itemCount = {
                    typeId=realTypeId,
                    count=(Int16)pk.getShort()
                },
                price = (Int32)pk.getInt()
            };
            item.special = (Int32)pk.getInt();
        }
        // The new item replaces anything in that slot, or is added if the slot was empty, and is
        // then sent as nf_itemCount.
        if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(item.slot))
        {
            Singleton<GameData>.Instance._roleInfo.dItem[item.slot] = item;
        }
        else
        {
            Singleton<GameData>.Instance._roleInfo.dItem.Add(item.slot, item);
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_itemCount, item);
    }
    /// <summary>
    /// Fetches the pet's full info. An existing pet is replaced and reported with both old and new
    /// records as fc_revertPet. A new one is added and reported as fc_getNewPet. nf_updatePetInfo
    /// is sent in both cases.
    /// </summary>
    public void fn_0x37_0x05(ParsePack pk, uint size)
    {
        UInt32 petId=(UInt32)pk.getInt();
        sendPack.GetPetInfo(petId, true, (s, p, d) =>
        {
            var petInfo = d.fn_0x33_0x02(p, s);
            if (Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(petInfo.id))
            {
                var oldInfo = Singleton<GameData>.Instance._roleInfo.dPet[petInfo.id];
                Singleton<GameData>.Instance._roleInfo.dPet[petInfo.id] = petInfo;
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_revertPet, petInfo,oldInfo);
            }
            else
            {
                Singleton<GameData>.Instance._roleInfo.dPet.Add(petInfo.id, petInfo);
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_getNewPet, petInfo);
            }
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_updatePetInfo, petInfo.id);
            
            return; 
        });
    }
    /// <summary>
    /// Removes a pet, and sends nf_petDel, only when the id is cached.
    /// </summary>
    public void fn_0x37_0x06(ParsePack pk, uint size)
    {
        UInt32 petId = (UInt32)pk.getInt();
        if (Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(petId))
        {
            Singleton<GameData>.Instance._roleInfo.dPet.Remove(petId);
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_petDel, petId);
        }
    }
    public void fn_0x37_0x07(ParsePack pk, uint size)
    {
        bool isVoice = (pk.getByte()==1) ? true :false;
        UInt32 sender = pk.getInt();

        // For voice, the short is a byte count and the array holds one float per four bytes using
        // integer division, so 8 gives 2 floats and 10 also gives 2. For text, the content string
        // follows instead. In both cases the sender's info is fetched before the chat command is
        // sent.
        if (isVoice)
        {
            UInt16 vCnt = pk.getShort();
            float[] dVoice = new float[vCnt/ 4];
            for (UInt16 i = 0; i < vCnt / 4; i++)
            {
                dVoice[i] = pk.getFloat();
            }
            sendPack.GetPlayerInfo(sender, (info) =>
            {
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_chat, ChatType.Team, dVoice, info.name, Singleton<GameData>.Instance.JobToTypeId(info.job), (info.id == Singleton<GameData>.Instance._roleInfo.playerid), sender,isVoice);
            },false,true);
           
        }
        else
        {
            var context=pk.getString_word();

            sendPack.GetPlayerInfo(sender, (info) =>
            {
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_chat, ChatType.Team, context, info.name, Singleton<GameData>.Instance.JobToTypeId(info.job), (info.id == Singleton<GameData>.Instance._roleInfo.playerid), sender, isVoice);
            },false,true);
        }
    }

    /// <summary>
    /// Guild chat reads text content whatever the voice flag, then fetches the sender's info and
    /// sends the flag along.
    /// </summary>
    public void fn_0x37_0x08(ParsePack pk, uint size)
    {
        bool isVoice = (pk.getByte() == 1) ? true : false;
        UInt32 sender = pk.getInt();
        var context=pk.getString_word();

        sendPack.GetPlayerInfo(sender, pinfo =>
        {
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_chat,ChatType.Guild, context, pinfo.name,Singleton<GameData>.Instance.JobToTypeId(pinfo.job), (pinfo.id == Singleton<GameData>.Instance._roleInfo.playerid), sender, isVoice);
        },false,true);

    }

    /// <summary>
    /// System chat uses a fixed sender label, job type 0, not-self and sender id 0, and the chat
    /// type is passed as an int.
    /// </summary>
    public void fn_0x37_0x09(ParsePack pk, uint size)
    {
        bool isVoice = (pk.getByte() == 1) ? true : false;
        var context =pk.getString_word();
        var sender = "系统消息";
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_chat, (int)ChatType.City, context, sender, 0, false, 0, isVoice);
    }

    /// <summary>
    /// World chat, with the same voice and text layouts and float sizing as team chat.
    /// </summary>
    public void fn_0x37_0x0A(ParsePack pk, uint size)
    {
        bool isVoice = (pk.getByte() == 1) ? true : false;
        UInt32 sender = pk.getInt();

        if (isVoice)
        {
            UInt16 vCnt = pk.getShort();
            float[] dVoice = new float[vCnt/ 4];
            for (UInt16 i = 0; i < vCnt / 4; i++)
            {
                dVoice[i] = pk.getFloat();
            }
            sendPack.GetPlayerInfo(sender, (info) =>
            {
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_chat, ChatType.World, dVoice, info.name, Singleton<GameData>.Instance.JobToTypeId(info.job), (info.id == Singleton<GameData>.Instance._roleInfo.playerid), sender,isVoice);
            },false,true);
        }
        else
        {
            var context = pk.getString_word();

            sendPack.GetPlayerInfo(sender, (info) =>
            {
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_chat, ChatType.World, context, info.name, Singleton<GameData>.Instance.JobToTypeId(info.job), (info.id == Singleton<GameData>.Instance._roleInfo.playerid), sender, isVoice);
            },false,true);
        }
    }

    public void fn_0x37_0x0B(ParsePack pk, uint size)
    {
        bool isVoice = (pk.getByte() == 1) ? true : false;
        UInt32 sender = pk.getInt();
        UInt32 receiver = pk.getInt();
        var context=pk.getString_word();

        // Private chat is shown only if the local player is the sender or the receiver. When the
        // player sent it, the receiver's name is shown with the player's own job and marked as
        // self. Otherwise the sender's name and job are used.
        if (sender == Singleton<GameData>.Instance._roleInfo.playerid)
        {
            sendPack.GetPlayerInfo(receiver, (pInfo) =>
                {
                    cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_chat, ChatType.Private, context, pInfo.name, Singleton<GameData>.Instance.JobToTypeId(Singleton<GameData>.Instance._roleInfo.job), true, sender,isVoice);
                },false,true);
        }
        else if (receiver == Singleton<GameData>.Instance._roleInfo.playerid)
        {
            sendPack.GetPlayerInfo(sender, (pInfo) =>
                {
                    cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_chat, ChatType.Private, context, pInfo.name, Singleton<GameData>.Instance.JobToTypeId(pInfo.job), false, sender,isVoice);
                },false,true);
        }
    }
    /// <summary>
    /// The friend is removed if present, and nf_subFriend is sent for any id.
    /// </summary>
    public void fn_0x37_0x0C(ParsePack pk, uint size)
    {
        UInt32 playerId=(UInt32)pk.getInt();
        if (Singleton<GameData>.Instance._roleInfo.dFriend.ContainsKey(playerId))
        {
            Singleton<GameData>.Instance._roleInfo.dFriend.Remove(playerId);
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_subFriend, playerId);
    }
    /// <summary>
    /// A friend request is recorded and shown only once per player id. Repeated requests after the
    /// first add nothing and send nothing.
    /// </summary>
    public void fn_0x37_0x0D(ParsePack pk, uint size)
    {
        UInt32 playerId = (UInt32)pk.getInt();

        sendPack.GetPlayerInfo(playerId, pinfo=>
        {
            if (!Singleton<GameData>.Instance._roleInfo.dQueryFriend.ContainsKey(playerId))
            {
                Singleton<GameData>.Instance._roleInfo.dQueryFriend.Add(playerId, pinfo);
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_queryFriend, pinfo);
            }
        },false,true);
    }
    /// <summary>
    /// Known friends are skipped without a request. Otherwise the player info is fetched and added
    /// under the id returned in the reply.
    /// </summary>
    public void fn_0x37_0x0E(ParsePack pk, uint size)
    {
        UInt32 playerId = (UInt32)pk.getInt();
        if (!Singleton<GameData>.Instance._roleInfo.dFriend.ContainsKey(playerId))
        {
            sendPack.GetPlayerInfo(playerId, pinfo =>
            {
                Singleton<GameData>.Instance._roleInfo.dFriend.Add(pinfo.id, pinfo);
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_addFriend, pinfo);
            },false,true);
        }
    }
    public void fn_0x37_0x0F(ParsePack pk, uint size)
    {
        Singleton<GameData>.Instance._roleInfo.diamond=(Int32)pk.getInt();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_diamond, Singleton<GameData>.Instance._roleInfo.diamond);
    }
    public void fn_0x37_0x10(ParsePack pk, uint size)
    {
        UInt32 mailId=(UInt32)pk.getInt();
        sendPack.GetMailInfo(mailId, true, (s, p, d) =>
        {
            var mail = d.fn_0x33_0x03(p, s);
            Singleton<GameData>.Instance._roleInfo.dMail.Add(mail.id, mail);
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_newMail, mail);         
        });
    }
    /// <summary>
    /// Updates strength, its update time and the purchase allowance, but only strength and time are
    /// forwarded. The fields arrive in the same order as in the login strength message.
    /// </summary>
    public void fn_0x37_0x11(ParsePack pk, uint size)
    {
        Int16 strength=(Int16)pk.getShort();
        UInt64 time=pk.getInt64();
        Singleton<GameData>.Instance._roleInfo.strengthCanBuyCnt = pk.getShort();        
        Singleton<GameData>.Instance._roleInfo.strength = strength;
        Singleton<GameData>.Instance._roleInfo.fatigueUpdateTime = time;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_fatigue, strength, time);
    }
    /// <summary>
    /// Only equipment in a known slot is updated. For any other slot the four attribute pairs are
    /// not read from the body. Attributes are recalculated only when checkOnPut reports the slot as
    /// worn.
    /// </summary>
    public void fn_0x37_0x12(ParsePack pk, uint size)
    {
        UInt16 slot = (UInt16)pk.getShort();
        if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(slot))
        {
            var tmpItem = Singleton<GameData>.Instance._roleInfo.dItem[slot];
            if (tmpItem.isEquip)
            {
                var equipItem = (structDefine.equipInfo)tmpItem;
                equipItem.base_attr1 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte());
                equipItem.base_attr2 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte());
                equipItem.attr1 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte());
                equipItem.attr2 = new structDefine.equipInfo.ATTR_INFO((Int16)pk.getShort(), (dataDefine.ATTR_TYPE)pk.getByte());

                if (Singleton<GameData>.Instance.checkOnPut(slot))
                {
                    Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();
                }

                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_equipAttrChange, equipItem);    
            }
        }
    }
    /// <summary>
    /// Sets the quality level on the equipment found by slot. A missing slot or a non-equipment
    /// item is ignored.
    /// </summary>
    public void fn_0x37_0x13(ParsePack pk, uint size)
    {
        UInt16 slot=(UInt16)pk.getShort();
        UInt16 qualityLv=(UInt16)pk.getShort();
        var item = Singleton<GameData>.Instance._roleInfo.getItemBySlot(slot);
        if (item != null && item.isEquip)
        {
            var eItem = (structDefine.equipInfo)item;
            eItem.qualityLv=qualityLv;
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_equipQualityChange, eItem);
        }
    }
    /// <summary>
    /// Swaps or moves the items in two slots. Both are taken out first, so re-adding under the
    /// other key cannot collide. With only one slot filled, the item just moves. Attributes are
    /// recalculated in every case.
    /// </summary>
    public void fn_0x37_0x14(ParsePack pk, uint size)
    {
        UInt16 slot = (UInt16)pk.getShort();
        UInt16 slotNew = (UInt16)pk.getShort();
        structDefine.itemInfo oldItem=null;
        structDefine.itemInfo newItem=null;

        if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(slot))
        {
            oldItem = Singleton<GameData>.Instance._roleInfo.dItem[slot];
            Singleton<GameData>.Instance._roleInfo.dItem.Remove(slot);
        }
        if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(slotNew))
        {
            newItem = Singleton<GameData>.Instance._roleInfo.dItem[slotNew];
            Singleton<GameData>.Instance._roleInfo.dItem.Remove(slotNew);
        }
        if (oldItem != null)
        {
            oldItem.slot = slotNew;
            Singleton<GameData>.Instance._roleInfo.dItem.Add(oldItem.slot,oldItem);
        }
        if (newItem != null)
        {
            newItem.slot = slot;
            Singleton<GameData>.Instance._roleInfo.dItem.Add(newItem.slot, newItem);
        }
        Singleton<GameData>.Instance._roleInfo.pAttr.resetAttr();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_itemSlotChange, slot, slotNew);
    }
    public void fn_0x37_0x15(ParsePack pk, uint size)
    {
        Int32 exp=(Int32)pk.getInt();
        Int16 level=(Int16)pk.getShort();
        Singleton<GameData>.Instance._roleInfo.exp = exp;
        Singleton<GameData>.Instance._roleInfo.lv = level;

        // A level-up request goes out automatically when experience reaches the requirement for
        // the current level while the level is below 10. For example, lv 5 with enough experience
        // sends it, and lv 10 does not.
        if (Singleton<GameData>.Instance._roleInfo.exp >= Singleton<GameData>.Instance.getLvUpNeedExp(Singleton<GameData>.Instance._roleInfo.lv) &&
            Singleton<GameData>.Instance._roleInfo.lv < 10)
        {
            //角色升级
            sendPack.RoleLvUp(false);
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_roleExp,exp);

    }
	/// <summary>
	/// Handles a member joining or leaving the team. A byte of 1 means not employed, so isEmployer
	/// is inverted as in the team decoder.
	/// </summary>
	public void fn_0x37_0x16(ParsePack pk, uint size) 
    {
        UInt32 playerid = (UInt32)pk.getInt();
        Byte pos=pk.getByte();
        bool isJoin=(pk.getByte()==1)?true:false;
        bool isEmployer=(pk.getByte()==1)?false:true;
        if (isJoin)
        {
            // When the local player joins, the actor's own team is requested. When someone else
            // joins, the team info and then the gate pass are fetched, and the join and
            // role-change notifications follow the second reply.
            if (playerid == Singleton<GameData>.Instance._roleInfo.playerid)
            {
                sendPack.GetActorTeam(true);
            }
            else
            {
                sendPack.GetTeamInfo(Singleton<GameData>.Instance._roleInfo.teamInfo.teamId, true, (s, p, d) =>
                    {
                        Singleton<GameData>.Instance._roleInfo.teamInfo = d.fn_0x33_0x07(p, s) ?? new structDefine.teamInfo();
                        sendPack.GetGatePass(true, (s1, p1, d1) =>
                            {
                                d1.fn_0x31_0x1C(p1, s1);
                                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_teamJoin, isJoin, playerid, pos, isEmployer);
                                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_teamRoleChange, Singleton<GameData>.Instance._roleInfo.teamInfo);
                            });
                    }); 
            }

            
        }
        else
        {            
            // When the local player leaves, each occupied slot is reported as leaving before the
            // player's own team is requested again.
            if (playerid == Singleton<GameData>.Instance._roleInfo.playerid)
            {
                //自己被移出
                for (int i = 0; i < Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo.Count; i++)
                {
                    UInt32 pid = Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo[i].objId;
                    Byte posi = Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo[i].pos;
                    if (pid != 0)
                    {
                        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_teamJoin, isJoin, pid, posi);
                    }
                }
                //跳转到自己的默认队伍
                sendPack.GetActorTeam(true);
            }
            else
            {
                //队员离开 重置
                for (int i = 0; i < Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo.Count; i++)
                {
                    // When another member leaves, their slot is replaced by an empty one at the
                    // same position, keeping the old employer and pet flags. A fetch of that
                    // player's fighting pet then drops their pet entry once a nonzero pet id comes
                    // back.
                    if (Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo[i].objId == playerid)
                    {
                        Byte posi = Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo[i].pos;
                        bool isE = Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo[i].isEmployer;
                        bool isP = Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo[i].isPet;
                        Singleton<GameData>.Instance._roleInfo.teamInfo.lsPlayerInfo[i] = new structDefine.teamInfo.pInfo(0, posi, isE, isP, 0, 0, false, 0,
                            0, dataDefine.JOB.JOB_NONE, 0, dataDefine.WEAPON_LIGHT.LIGHT_NONE, 0, 0, 0, 0, 0, null);
                        sendPack.GetPlayerFightPet(playerid, true, (s, p, d) =>
                            {
                                var petInfo = d.fn_0x33_0x09(p, s);
                                if (petInfo.id != 0)
                                {
                                    if (Singleton<GameData>.Instance._roleInfo.teamInfo.dPet.ContainsKey(playerid))
                                    {
                                        Singleton<GameData>.Instance._roleInfo.teamInfo.dPet.Remove(playerid);
                                    }
                                }                            
                            });
                        break;
                    }
                }
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_teamJoin, isJoin, playerid, pos,isEmployer);
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_teamRoleChange, Singleton<GameData>.Instance._roleInfo.teamInfo);
            }
        }
	}

    /// <summary>
    /// Resets the team, then fetches the new team and its gate pass in turn. nf_teamRoleChange is
    /// sent only after both replies.
    /// </summary>
    public void fn_0x37_0x17(ParsePack pk, uint size)
    {
        UInt32 teamId = (UInt32)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.teamInfo.reset();

        sendPack.GetTeamInfo(teamId, true, (s, p, d) =>
        {
            Singleton<GameData>.Instance._roleInfo.teamInfo = d.fn_0x33_0x07(p, s) ?? new structDefine.teamInfo();
            sendPack.GetGatePass(true, (s1, p1, d1) =>
            {
                d1.fn_0x31_0x1C(p1, s1);
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_teamRoleChange, Singleton<GameData>.Instance._roleInfo.teamInfo);
            });
        });
        
    }

    /// <summary>
    /// Wraps the map id in a new MAPID and forwards it so that listeners can ask the player about
    /// joining.
    /// </summary>
    public void fn_0x37_0x18(ParsePack pk, uint size)
    {
        structDefine.MAPID map;
        map =new structDefine.MAPID();
        map.mapId = pk.getInt();

        //全局 询问玩家
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_queryJoinGate, map);
    }

    /// <summary>
    /// Forwards the player's answer, true only for 1, and the player id.
    /// </summary>
    public void fn_0x37_0x19(ParsePack pk, uint size)
    {
        bool isYse=(pk.getByte()==1) ? true : false;
        UInt32 playerId = pk.getInt();

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_joinGate, isYse, playerId);
    }
    /// <summary>
    /// The tactical index is 1-based: an index of 3 updates list entry 2 and reports the old and
    /// new experience. Indexes past the end are ignored.
    /// </summary>
    public void fn_0x37_0x1A(ParsePack pk, uint size)
    {
        Byte tacIdx=pk.getByte();
        Int32 tacExp = (Int32)pk.getInt();
        if (tacIdx - 1 < Singleton<GameData>.Instance._roleInfo.lsTactical.Count)
        {
            int oldExp = Singleton<GameData>.Instance._roleInfo.lsTactical[tacIdx - 1];
            Singleton<GameData>.Instance._roleInfo.lsTactical[tacIdx - 1] = tacExp;
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_tacExpChange, tacIdx, oldExp, tacExp);
        }        
    }
    /// <summary>
    /// For a cached pet, stores the new experience and recomputes nextExp from the level that
    /// experience implies, using the same lookups as the pet decoders.
    /// </summary>
    public void fn_0x37_0x1B(ParsePack pk, uint size)
    {
        UInt32 petId=pk.getInt();

        Int32 exp =(Int32)pk.getInt();

        if (Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(petId))
        {
            Singleton<GameData>.Instance._roleInfo.dPet[petId].exp = exp;
            Singleton<GameData>.Instance._roleInfo.dPet[petId].nextExp = Singleton<GameData>.Instance.getPetNextLvNeedExp(Singleton<GameData>.Instance.getPetLv(exp));
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_petExpChange, petId);
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_updatePetInfo, petId); 
        }
    }
	/// <summary>
	/// Growth is scaled down by 1000, as in the pet decoders, before it and the feed count are
	/// stored on the cached pet. The stored entry is changed directly, so this works only if
	/// petInfo is a reference type.
	/// </summary>
	public void fn_0x37_0x1C(ParsePack pk, uint size) 
    {
        UInt32 petId = pk.getInt();
        float grow = (int)pk.getInt()/1000.0f;
        Byte canEatCnt=pk.getByte();
        if (Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(petId))
        {
            structDefine.petInfo petinfo = Singleton<GameData>.Instance._roleInfo.dPet[petId];
            petinfo.grow = grow;
            petinfo.canEatCnt = canEatCnt;
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_petAddGrow, petId);
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_updatePetInfo, petId); 
        }
	}
	/// <summary>
	/// Sets the progress of every daily task with a matching id and forwards the update, even when
	/// no task matches.
	/// </summary>
	public void fn_0x37_0x1D(ParsePack pk, uint size) 
    {
        UInt16 taskId = (UInt16)pk.getShort();
        UInt16 progress=(UInt16)pk.getShort();
        foreach (structDefine.dayTask.datTaskStruct dts in Singleton<GameData>.Instance._roleInfo.dayTask.lsDayTask)
        {
            if (taskId == dts.id)
            {
                dts.curVal = (Int16)progress;
            }
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_dayTask, taskId, progress); 
	}
	public void fn_0x37_0x1E(ParsePack pk, uint size) 
    {
        structDefine.MAPID map;
        map = new structDefine.MAPID();
        UInt32 playerId=(UInt32)pk.getInt();
        map.mapId = pk.getInt();
        bool self = (pk.getByte() == 1)?true :false;

        // A player not in _dPlayerInfo is fetched with an empty callback, so the new map id is not
        // stored or sent for them now. Known players get the new map directly. Only moves of other
        // players send nf_objectMove.
        if (self)
        {
            if (!Singleton<GameData>.Instance._dPlayerInfo.ContainsKey(playerId))
            {
                sendPack.GetPlayerInfo(playerId, (pinfo) =>
                {
                }, true, true);
            }
            else
            {
                Singleton<GameData>.Instance._dPlayerInfo[playerId].mapId = map;
            }
        }
        else
        {
            if (!Singleton<GameData>.Instance._dPlayerInfo.ContainsKey(playerId))
            {
                sendPack.GetPlayerInfo(playerId, (pinfo) =>
                {
                }, true, true);
            }
            else
            {
                Singleton<GameData>.Instance._dPlayerInfo[playerId].mapId = map;
            }

            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_objectMove, playerId, map);
        }
	}
	/// <summary>
	/// playerId is overwritten with the owner id from the reply before it is used. A pet id of 0
	/// removes the owner's entry and sends null. Otherwise the pet is added or updated in the
	/// team's pet map.
	/// </summary>
	public void fn_0x37_0x1F(ParsePack pk, uint size) 
    {
        UInt32 playerId = (UInt32)pk.getInt();
        sendPack.GetPlayerFightPet(playerId, false, (s, p, d) =>
            {
                var petInfo = d.fn_0x33_0x09(p, s);
                playerId = petInfo.playerid;
                if (petInfo.id == 0)
                {
                    petInfo = null;
                    Singleton<GameData>.Instance._roleInfo.teamInfo.dPet.Remove(playerId);
                }
                else
                {
                    if (Singleton<GameData>.Instance._roleInfo.teamInfo.dPet.ContainsKey(playerId))
                    {
                        Singleton<GameData>.Instance._roleInfo.teamInfo.dPet[playerId] = petInfo;
                    }
                    else
                    {
                        Singleton<GameData>.Instance._roleInfo.teamInfo.dPet.Add(playerId, petInfo);
                    }
                }

                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_fightPetChange, playerId, petInfo); 
            });
	}
	/// <summary>
	/// Refreshes the player's cached info and then sends nf_teamWeaponChange with the id from the
	/// message.
	/// </summary>
	public void fn_0x37_0x20(ParsePack pk, uint size)
    {
        UInt32 playerId = (UInt32)pk.getInt();

        sendPack.GetPlayerInfo(playerId, pInfo =>
        {
            if (Singleton<GameData>.Instance._dPlayerInfo.ContainsKey(pInfo.id))
            {
                Singleton<GameData>.Instance._dPlayerInfo[pInfo.id] = pInfo;
            }
            else
            {
                Singleton<GameData>.Instance._dPlayerInfo.Add(pInfo.id, pInfo);
            }
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_teamWeaponChange, playerId);
        },true,true);
	}
	/// <summary>
	/// Reads the fight setup: pet-fight flag, map id, own camp, room type and the first side's
	/// tactic, followed by the first side's units. The second side's tactic and units follow. Both
	/// lists are merged into lsFobjects in order.
	/// </summary>
	public void fn_0x37_0x21(ParsePack pk, uint size) 
    {
        List<FIGHT_OBJECT_INFO> lsFobjects = new List<FIGHT_OBJECT_INFO>();

        bool isPetFight=(pk.getByte()==1) ? true : false;
        UInt32 mapId=(uint)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.mapId.mapId = mapId;
        dataDefine.CAMP selfCp = (dataDefine.CAMP)pk.getByte();
        dataDefine.FIGHT_ROOM_TYPE frt=(dataDefine.FIGHT_ROOM_TYPE)pk.getByte();
        dataDefine.TACTICAL t1=(dataDefine.TACTICAL)pk.getByte();
        Byte cnt = pk.getByte();
        for (Byte i = 0; i < cnt; i++)
        {
            FIGHT_OBJECT_INFO fObj = new FIGHT_OBJECT_INFO();
            fObj.id = (UInt32)pk.getInt();
            // Every StagePos is built from the position byte and whether the local camp is blue,
            // so positions on both sides depend on the same camp flag.
            fObj.pos = new FightModule.StagePos(pk.getByte(), selfCp == dataDefine.CAMP.CMD_BLUE);
            fObj.objType=(FIGHT_OBJ_TYPE)pk.getByte();
            fObj.lv = (Int16)pk.getShort();
            fObj.typeId = (UInt16)pk.getShort();
            fObj.weaponMaxLv = pk.getByte();
            fObj.weaponId = pk.getShort();
            fObj.weaponEff = pk.getByte();
            fObj.skinId = (UInt16)pk.getShort();
            fObj.widgetId = (UInt16)pk.getShort();
            fObj.name = (String)pk.getString_word();
            fObj.hp = (Int32)pk.getInt();
            fObj.hpMax = (Int32)pk.getInt();
            fObj.power = (Byte)pk.getByte();
            fObj.isDied = pk.getByte() == 1 ? true : false;

            // A pet flag of 1 means a full pet unit follows, with the same layout plus a skill
            // count byte. That byte is read only to advance the pack, and the pet is attached to
            // its owner instead of being listed on its own.
            bool isPet=(pk.getByte()==1)?true:false;
            if(isPet)
            {
                FIGHT_OBJECT_INFO fOC;
                fOC=new FIGHT_OBJECT_INFO();
                fOC.id = (UInt32)pk.getInt();
                fOC.pos = new FightModule.StagePos(pk.getByte(), selfCp == dataDefine.CAMP.CMD_BLUE);
                fOC.objType = (FIGHT_OBJ_TYPE)pk.getByte();
                fOC.lv = (Int16)pk.getShort();
                fOC.typeId = (UInt16)pk.getShort();
                fOC.weaponMaxLv = pk.getByte();
                fOC.weaponId = pk.getShort();
                fOC.weaponEff = pk.getByte();
                fOC.skinId = (UInt16)pk.getShort();
                fOC.widgetId = (UInt16)pk.getShort();
                fOC.name = (String)pk.getString_word();
                fOC.hp = (Int32)pk.getInt();
                fOC.hpMax = (Int32)pk.getInt();
                fOC.power = (Byte)pk.getByte();
                fOC.isDied = pk.getByte() == 1 ? true : false;
                var skillNum=pk.getByte();

                fObj.pet = fOC;
                
            }
            lsFobjects.Add(fObj);
        }
        dataDefine.TACTICAL t2=(dataDefine.TACTICAL)pk.getByte();
        Byte cntBlue = pk.getByte();
        for (Byte i = 0; i < cntBlue; i++)
        {
            FIGHT_OBJECT_INFO fObj = new FIGHT_OBJECT_INFO();

            fObj.id = (UInt32)pk.getInt();
            fObj.pos = new FightModule.StagePos(pk.getByte(), selfCp == dataDefine.CAMP.CMD_BLUE);
            fObj.objType = (FIGHT_OBJ_TYPE)pk.getByte();
            fObj.lv = (Int16)pk.getShort();
            fObj.typeId = (UInt16)pk.getShort();
            fObj.weaponMaxLv = pk.getByte();
            fObj.weaponId = pk.getShort();
            fObj.weaponEff = pk.getByte();
            fObj.skinId = (UInt16)pk.getShort();
            fObj.widgetId = (UInt16)pk.getShort();
            fObj.name = (String)pk.getString_word();
            fObj.hp = (Int32)pk.getInt();
            fObj.hpMax = (Int32)pk.getInt();
            fObj.power = (Byte)pk.getByte();
            fObj.isDied = pk.getByte() == 1 ? true : false;

            bool isPet=(pk.getByte()==1)?true:false;
            if (isPet)
            {
                FIGHT_OBJECT_INFO fOC;
                fOC=new FIGHT_OBJECT_INFO();
                fOC.id = (UInt32)pk.getInt();
                fOC.pos = new FightModule.StagePos(pk.getByte(), selfCp == dataDefine.CAMP.CMD_BLUE);
                fOC.objType = (FIGHT_OBJ_TYPE)pk.getByte();
                fOC.lv = (Int16)pk.getShort();
                fOC.typeId = (UInt16)pk.getShort();
                fOC.weaponMaxLv = pk.getByte();
                fOC.weaponId = pk.getShort();
                fOC.weaponEff = pk.getByte();
                fOC.skinId = (UInt16)pk.getShort();
                fOC.widgetId = (UInt16)pk.getShort();
                fOC.name = (String)pk.getString_word();
                fOC.hp = (Int32)pk.getInt();
                fOC.hpMax = (Int32)pk.getInt();
                fOC.power = (Byte)pk.getByte();
                fOC.isDied = pk.getByte() == 1 ? true : false;
                var skillNum=pk.getByte();

                fObj.pet = fOC;
            }
            lsFobjects.Add(fObj);
        }
        // The scene switch to fightScene and the handover of the parsed units run inside the
        // loading callback, so the fight scene gets its data only after the loading effect starts.
        Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.EFF_RAIN, () => 
            {
                var tmpscene = DDOLSingleton<changeScreen>.Instance.change<cg_fightScene>("fightScene");
                tmpscene.setFightObjects(selfCp, frt,t1,t2,lsFobjects,isPetFight);
            });
	}
	public void fn_0x37_0x22(ParsePack pk, uint size) 
    {
        Byte roundIdx=pk.getByte();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_acceptRound, roundIdx);
	}
	/// <summary>
	/// Reads the acting camp and hands the rest of the pack to the round parser, then forwards
	/// both.
	/// </summary>
	public void fn_0x37_0x23(ParsePack pk, uint size) 
    {
        dataDefine.CAMP camp=(dataDefine.CAMP)pk.getByte();
        FightModule.Round ret=FIGHT.fm_fight.parseCMD(pk);

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_animData, camp,ret);
	}

    /// <summary>
    /// Reads the fight result header. Drops are read only for timed fights. The byte-counted damage
    /// entries, keyed by id, follow in every case, and a repeated id would make Add throw.
    /// </summary>
    public void fn_0x37_0x24(ParsePack pk, uint size)
    {
        bool isTime = (pk.getByte() == 1) ? true : false;
        dataDefine.FIGHT_ROOM_TYPE frt = (dataDefine.FIGHT_ROOM_TYPE)pk.getByte();
        var iExp=(int)pk.getInt();
        Int32 rExp = (Int32)pk.getInt();
        Int32 c3 = (Int32)pk.getInt();

        Dictionary<UInt32, FIGHT_SHURT> rShurt = new Dictionary<uint, FIGHT_SHURT>();
        List<structDefine.itemCount> lsItemCnt = new List<structDefine.itemCount>();

        if (isTime)
        {
            Byte cnt = (Byte)pk.getByte();

            for (Byte i = 0; i < cnt; i++)
            {
                structDefine.itemCount icTmp = new structDefine.itemCount((UInt16)pk.getShort(), (Int16)pk.getShort());
                bool isNew=false;
                // Drops are merged by type id: a repeat adds 1 to the first entry's count instead
                // of its own count, and isNew is set when a match is found. Counts 3 then 3 of
                // type 5 give one entry of 4.
                for (int j = 0; j < lsItemCnt.Count; j++)
                {
                    if (icTmp.typeId == lsItemCnt[j].typeId)
                    {
                        lsItemCnt[j].count++;
                        isNew = true;
                    }
                }
                if (!isNew)
                {
                    lsItemCnt.Add(icTmp);
                }
            } 
        }

        Byte dieCnt = (Byte)pk.getByte();
        for (Byte i = 0; i < dieCnt; i++)
        {
            FIGHT_SHURT fs=new FIGHT_SHURT();
            fs.id = (UInt32)pk.getInt();
            fs.hurt = (Int32)pk.getInt();
            fs.shurt = (Int32)pk.getInt();

            rShurt.Add(fs.id, fs);
        }

        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_fightOver, frt, isTime, iExp, rExp, c3,lsItemCnt,rShurt);
    }

	public void fn_0x37_0x25(ParsePack pk, uint size) 
    {
        UInt32 playerId = pk.getInt();
        sendPack.GetPlayerInfo(playerId, (pinfo) =>
        {
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_queryJoinTeam,
                        Singleton<GameData>.Instance.JobToTypeId(pinfo.job), pinfo.lv, pinfo.name, pinfo.fightVal, pinfo.id);
        },false,true);
	}
	/// <summary>
	/// For a cached pet, slot 0 sets the active skill and other slots add or update the slot map.
	/// nf_updatePetInfo is sent for any nonzero skill id, even for unknown pets.
	/// </summary>
	public void fn_0x37_0x26(ParsePack pk, uint size) 
    {
        UInt32 petId = pk.getInt();
        Byte slot = pk.getByte();
        UInt16 skillId = (UInt16)pk.getShort();
        if (Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(petId))
        {
            if (slot == 0)
            {
                Singleton<GameData>.Instance._roleInfo.dPet[petId].activeSkill = skillId;
            }
            else
            {
                if (Singleton<GameData>.Instance._roleInfo.dPet[petId].dicSkill.ContainsKey(slot))
                {
                    Singleton<GameData>.Instance._roleInfo.dPet[petId].dicSkill[slot] = skillId;
                }
                else
                {
                    Singleton<GameData>.Instance._roleInfo.dPet[petId].dicSkill.Add(slot, skillId);
                }
            }
        }
        if (skillId >0)
        {
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_updatePetInfo, petId); 
        }
        
	}

    /// <summary>
    /// Registers a new task, casting the raw type byte straight to the task type enum.
    /// </summary>
    public void fn_0x37_0x28(ParsePack pk, uint size) 
    {
        UInt16 taskID = (UInt16)pk.getShort();
        Byte taskType = (Byte)pk.getByte();

        Singleton<GameData>.Instance._roleInfo.taskMgr.NewTask(taskID, (Task.TaskType)taskType);
	}
	/// <summary>
	/// Stores the pet's new proficiency on the cached record and forwards the record.
	/// </summary>
	public void fn_0x37_0x29(ParsePack pk, uint size) 
    {
        UInt32 petId = pk.getInt();
        UInt32 proficiency = pk.getInt();

        if (Singleton<GameData>.Instance._roleInfo.dPet.ContainsKey(petId))
        {
            structDefine.petInfo petinfo = Singleton<GameData>.Instance._roleInfo.dPet[petId];
            petinfo.proficiency = (Int32)proficiency;
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.fc_petProficiency, petinfo);
        }
	}
	public void fn_0x37_0x2A(ParsePack pk, uint size) 
    {
        UInt32 playerId = pk.getInt();
        sendPack.GetPlayerInfo(playerId, (pinfo) =>
            {
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_bossRoomSelect, pinfo);
            }
            ,false,true);
    }

	/// <summary>
	/// Updates online state for a cached player. Going offline stamps the offline time from the
	/// local clock instead of a server value.
	/// </summary>
	public void fn_0x37_0x2B(ParsePack pk, uint size)
    {
	    UInt32 playerId = (UInt32)pk.getInt();
        bool isonline=(pk.getByte()==1)?true:false;
        if (Singleton<GameData>.Instance._dPlayerInfo.ContainsKey(playerId))
        {
            Singleton<GameData>.Instance._dPlayerInfo[playerId].isOnLine = isonline;
            if (!isonline)
            {
                Singleton<GameData>.Instance._dPlayerInfo[playerId].offLineTime = Common.COM.getTimeStamp();
            }
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_onAndOffLine, isonline, playerId);
	}
	public void fn_0x37_0x2C(ParsePack pk, uint size) 
    {
        UInt32 targetSence=(UInt32)pk.getInt();
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_roleChangeSence, targetSence);
	}

    /// <summary>
    /// Replaces the checkerboard score and sends a bare notification, so listeners read the score
    /// from GameData.
    /// </summary>
    public void fn_0x37_0x2D(ParsePack pk, uint size)
    {
        var val=(Int32)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.checkerboardInfo.score = val;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_checkerBoardScore);
    }

    /// <summary>
    /// The amount is a float that must equal the stored buyDiamond exactly. Only then is the
    /// waiting indicator closed, the payment string read and handed to the pay call. A mismatch
    /// logs a warning and leaves the string unread.
    /// </summary>
    public void fn_0x37_0x5A(ParsePack pk, uint size)
    {
        NGUIDebug.Log("充值来了***********");
        var payVal=pk.getFloat();
        if (payVal == Singleton<GameData>.Instance._roleInfo.buyDiamond)
        {
            Singleton<showWaiting>.Instance.close((uint)(Common.ShowWaitingHandle.E_HANDLE.SHOW | Common.ShowWaitingHandle.E_HANDLE.PAY));
            var payStr=pk.getString_word();
            SelfPay.Instance.Pay(E_PAY_TYPE.Ali, payStr);
        }
        else
        {
            Debug.LogWarning("金额不对:"+payVal);
        }        
    }

    /// <summary>
    /// Adds the recharged diamonds to the current total and forwards only the amount added.
    /// </summary>
    public void fn_0x37_0x5B(ParsePack pk, uint size)
    {
        Int32 diam=(Int32)pk.getInt();
        Singleton<GameData>.Instance._roleInfo.diamond += diam;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_rechargeDiamond , diam);
    }
    public void fn_0x37_0x5C(ParsePack pk, uint size)
    {
        var endTime=pk.getInt64();
        Singleton<GameData>.Instance._account.vipEndTime = endTime;
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_monthCard, Singleton<GameData>.Instance._account.vipEndTime);
    }
    /// <summary>
    /// Stores new VIP experience with the same cap as the account message. For example, 7000
    /// against a table ending at 5000 stores 5000, and the capped value is forwarded.
    /// </summary>
    public void fn_0x37_0x5D(ParsePack pk, uint size)
    {
        var newVipEXp=(Int32)pk.getInt();

        Singleton<GameData>.Instance._account.vipExp = newVipEXp;
        if (Singleton<GameData>.Instance._account.vipExp > Singleton<GameData>.Instance._ldb.getVipExp()[Singleton<GameData>.Instance._ldb.getVipExp().Count - 1])
        {
            Singleton<GameData>.Instance._account.vipExp = Singleton<GameData>.Instance._ldb.getVipExp()[Singleton<GameData>.Instance._ldb.getVipExp().Count - 1];
        }
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.nf_changeVipExp, Singleton<GameData>.Instance._account.vipExp);
    }
    public void fn_0x39_0x01(ParsePack pk, uint size)
    {
        var err=(Byte)pk.getByte();
        // 0 means not online, 1 means already friends, 2 means the request was sent, and anything
        // else is treated as the player not existing.
        switch (err)
        {
            case 0:
                DDOLSingleton<UI_MsgBox>.Instance.NewBox(dataDefine.ERROR.NEWFRIEND_NOTONLINE);
                break;
            case 1:
                DDOLSingleton<UI_MsgBox>.Instance.NewBox("已经是好友");
                break;
            case 2:
                DDOLSingleton<UI_MsgBox>.Instance.NewBox("好友申请已发送");
                break;
            default:
                DDOLSingleton<UI_MsgBox>.Instance.NewBox(dataDefine.ERROR.NEWFRIEND_NOTEXITS);
                break;
        }
    }

    /// <summary>
    /// On success the player info for the returned id is fetched and sent as ts_addFriend. The
    /// return value reports only the result byte, before that reply arrives.
    /// </summary>
    public bool fn_0x39_0x02(ParsePack pk, uint size)
    {
        var retVal = (pk.getByte() != 0);
        if (!retVal)
        {
            return false;
        }
        UInt32 iptId = (UInt32)pk.getInt();
        sendPack.GetPlayerInfo(iptId, pinfo => 
            {
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_addFriend, pinfo);            
            },false,true);
        return true;
    }
    /// <summary>
    /// Same flow as the add reply, but sends ts_delFriend and reads the id as a plain int without a
    /// cast.
    /// </summary>
    public bool fn_0x39_0x03(ParsePack pk, uint size)
    {
        var retVal = (pk.getByte() != 0);
        if (!retVal)
        {
            return false;
        }
        UInt32 iptId = pk.getInt();

        sendPack.GetPlayerInfo(iptId, pinfo =>
            {
                cmdAssign.Instance.sendCmd(cmdAssign.CMD.ts_delFriend, pinfo);
            },false,true);
        return true;
    }
    /// <summary>
    /// Returns true only for a byte of exactly 1.
    /// </summary>
    public bool fn_0x39_0x04(ParsePack pk, uint size)
    {
        var retVal = (pk.getByte() == 1);
        return retVal;

    }
    /// <summary>
    /// Returns true only for a byte of exactly 1.
    /// </summary>
    public bool fn_0x39_0x05(ParsePack pk, uint size)
    {
        var retVal = (pk.getByte() == 1);
        return retVal;
    }
}
