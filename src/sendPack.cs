/*
 * Builds binary request packets for a game server, one static method per request, and sends them
 * through the shared socket. Each request method writes into a CreatePack in the same order:
 * createHeader, a two-byte main command, a one-byte sub-command, the request's fields, then
 * createOver and ToArray. The bytes go to send together with an optional reply handler. When wait
 * is true, waitRecv first opens a waiting overlay keyed by the command pair; if the overlay times
 * out, the socket is closed and a coroutine shows a disconnection box that leads back to the login
 * scene. Before each packet reaches the socket, checkNewDay checks for a change of date and sends
 * six refresh requests ahead of it when the date has moved on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using structDefine;
using dataDefine;
using System;

/// <summary>
/// Every member is static, so dayIndex and _packIndex are shared by all callers and keep their
/// values for as long as the class stays loaded. Nothing here resets them, so keep-alive numbering
/// and the stored day carry on across logins.
/// </summary>
public class sendPack {
    //	发送等待10秒
    const float WAIT_TIME = 10f;
    /// <summary>
    ///	保存当前天期
    /// </summary>
    static int dayIndex = 0;
    /// <summary>
    /// 保持在线
    /// </summary>
    static uint _packIndex = 0;// 发送包命数

    /// <summary>
    /// Each packHead constant is a main command number, written as the first field after the
    /// header. Each #region below groups the sub-commands sent under one of them. waitRecv
    /// multiplies the main command by 100 to make its key, so these values also set where the keys
    /// fall: 0x0031 (49) gives keys from 4900 upward, and 0x0035 (53) gives keys from 5300 upward.
    /// </summary>
    const ushort packHead_0x0011 = 0x0011;			// 17
    const ushort packHead_0x0021 = 0x0021;			// 33
    const ushort packHead_0x0031 = 0x0031;			// 49
    const ushort packHead_0x0033 = 0x0033;          // 51
    const ushort packHead_0x0035 = 0x0035;          // 53

    /// <summary>
    ///	配置聊天
    /// </summary>
    const ushort packHead_0x0039 = 0x0039;          // 57

    /// <summary>
    /// Only the three round-action requests at the end of the class use this main command. They
    /// default to no waiting overlay and pass a null handler to send.
    /// </summary>
    const ushort packHead_0x0041 = 0x0041;          // 65

    //	包头+包号(0x0011++)
    #region 0x0011
    //	登陆授权
    public static bool AuthToken(string token, string remote_push = null, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Login uses sub-command 0x01 of 0x0011, so with wait set the overlay key is 17*100+1 =
        // 1701. If that overlay has not been closed within WAIT_TIME seconds, its timeout closes
        // the socket and starts the reconnect path.
        if (wait)
            waitRecv(packHead_0x0011, 0x01);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0011);
        createPack.addByte(0x01);
        createPack.addString_word(token);
        // A null or empty remote_push writes a 16-bit zero in place of the string. This means the
        // field after the token is present in every login packet, whatever the caller passes.
        if (!string.IsNullOrEmpty(remote_push))
            createPack.addString_word(remote_push);
        else
            createPack.addShort(0);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--保持在线
    public static bool keepConnect(Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The counter is increased before it is written, so the first keep-alive carries 1 and the
        // next carries 2. Being a uint, it wraps to 0 after 4294967295. This method never calls
        // waitRecv, so keep-alives never open the waiting overlay and are never covered by its
        // timeout.
        _packIndex += 1;
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0011);
        createPack.addByte(0x02);
        createPack.addInt(_packIndex);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    #endregion

    //	角色处理-创建(0x0021)
    #region 0x0021
    //				--获取所有角色
    public static bool GetRoles(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Fetching the role list has no payload: after the header come only 0x0021 and sub-command
        // 0x01. With wait set, the overlay key is 3301.
        if (wait)
            waitRecv(packHead_0x0021, 0x01);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0021);
        createPack.addByte(0x01);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--获取角色随机名称
    public static bool GetRandomName(byte number, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // number is written as a single byte, so only values 0 to 255 can be requested. The wait
        // key is 3302.
        if (wait)
            waitRecv(packHead_0x0021, 0x02);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0021);
        createPack.addByte(0x02);
        createPack.addByte(number);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--创建角色
    public static bool CreateRole(byte pos, byte job, byte sex, string name, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Role creation writes the slot, job and sex as one byte each, followed by the name as a
        // length-prefixed byte run. The wait key is 3303.
        if (wait)
            waitRecv(packHead_0x0021, 0x03);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0021);
        createPack.addByte(0x03);
        createPack.addByte(pos);
        createPack.addByte(job);
        createPack.addByte(sex);
        // The length prefix counts encoded bytes, not characters, and is cast to ushort. For
        // example, a name that encodes to 6 bytes writes 6, then the six bytes, then the extra
        // 0x00 byte on the following line; that zero is not counted in the prefix. A name encoding
        // to more than 65535 bytes would get a wrapped prefix.
        createPack.addShort((ushort)Common.COM.GameEncoding().GetBytes(name).Length);
        createPack.addArray(Common.COM.GameEncoding().GetBytes(name));
        createPack.addByte(0x00);
        createPack.createOver();


        return send(createPack.ToArray(), cb_recv);
    }
    //				--删除角色-check
    public static bool DeleteRole(byte pos, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        return false;
    }
    //				--选择角色进入-check
    public static bool SelRoleIntoGame(byte pos, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Entering the game sends the one-byte role slot under sub-command 0x05, with wait key
        // 3305. The slot uses the same one-byte range as the pos written by CreateRole.
        if (wait)
            waitRecv(packHead_0x0021, 0x05);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0021);
        createPack.addByte(0x05);
        createPack.addByte(pos);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    #endregion

    //	角色处理-信息(0x0031)
    #region 0x0031
    //				--玩家信息
    public static bool GetRoleInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Most requests in the 0x0031 region carry no payload and differ only in the sub-command
        // byte, which also fixes their wait key. For example, this request uses 4901, GetCoin uses
        // 4904 and GetItems uses 4912 (0x0C is 12).
        if (wait)
            waitRecv(packHead_0x0031, 0x01);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x01);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--账号信息
    public static bool GetAccountInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x02);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x02);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--角色属性
    public static bool GetRoleAttr(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x03);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x03);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--金币
    public static bool GetCoin(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x04);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x04);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--钻石
    public static bool GetDiamond(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x05);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x05);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--服务器时间
    public static bool GetSvrTime(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x06);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x06);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--体力
    public static bool GetFatigue(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Besides direct calls, checkNewDay sends this request on a change of date. It then runs
        // with the default wait of true and no handler, so it opens overlay key 4907.
        if (wait)
            waitRecv(packHead_0x0031, 0x07);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x07);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--技能
    public static bool GetSkill(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x08);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x08);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--战术
    public static bool GetTactical(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x09);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x09);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--修炼
    public static bool GetPractice(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Sub-command 0x0A is decimal 10, so the wait key is 49*100+10 = 4910.
        if (wait)
            waitRecv(packHead_0x0031, 0x0A);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x0A);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--孵蛋房间
    public static bool GetRoomInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x0B);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x0B);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--物品
    public static bool GetItems(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x0C);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x0C);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--当前地图
    public static bool GetCurMap(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x0D);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x0D);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--宝宝
    public static bool GetPets(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x0E);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x0E);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--签到信息
    public static bool GetSigninInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x0F);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x0F);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--邮件列表
    public static bool GetMailList(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x10);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x10);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--雇佣列表
    public static bool GetEmployList(JOB job, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The JOB value is cast to a single byte. Any enum value above 255 would lose its high
        // bits before it is written. The wait key is 4917.
        if (wait)
            waitRecv(packHead_0x0031, 0x11);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x11);
        createPack.addByte((byte)job);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--章节信息
    public static bool GetChapterInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x12);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x12);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--孵蛋蛋信息
    public static bool GetHatchInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x13);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x13);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--竞技场排行
    public static bool GetSprotsRank(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x14);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x14);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--拍卖物品
    public static bool GetSaleItems(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x15);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x15);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--兑换道具
    public static bool GetExchangeItems(byte type, uint index, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // type is written first as one byte and index follows as four bytes, for a five-byte
        // payload. The server reads the fields in this order, so the two writes must not be
        // swapped.
        if (wait)
            waitRecv(packHead_0x0031, 0x16);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x16);
        createPack.addByte(type);
        createPack.addInt(index);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--好友列表
    public static bool GetFriends(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x17);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x17);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--图鉴册
    public static bool GetCollectInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x18);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x18);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--Vip宝箱
    public static bool GetVIPBoxInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x19);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x19);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--排行信息
    public static bool GetRankInfo(RANK_TYPE rType, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The ranking type is narrowed to one byte, the same way as the job in GetEmployList.
        // Sub-command 0x1A gives wait key 4926.
        if (wait)
            waitRecv(packHead_0x0031, 0x1A);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x1A);
        createPack.addByte((byte)rType);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--闯关
    public static bool GetGatePass(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Sub-command 0x1C is decimal 28, so the wait key is 4928.
        if (wait)
            waitRecv(packHead_0x0031, 0x1C);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x1C);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--世界Boss开启状态
    public static bool QueryBoss(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x1D);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x1D);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool GetCoinOrders(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x1E);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x1E);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    /// <summary>
    /// page is written before onLine, each as one byte. This is one of the few 0x0031 queries with
    /// a payload. The wait key is 4931.
    /// </summary>
    public static bool GetTeamList(byte page, byte onLine, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x1F);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x1F);
        createPack.addByte(page);
        createPack.addByte(onLine);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool GetActorTeam(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x20);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x20);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool GetTeamRequest(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x21);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x21);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool GetLocalBattleArray(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x22);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x22);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool GetSelfCoinOrders(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x23);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x23);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    /// <summary>
    /// checkNewDay also sends this request when the date changes, using overlay key 4936 (0x24 is
    /// 36).
    /// </summary>
    public static bool GetTowerInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x24);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x24);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    /// <summary>
    /// The daily refresh in checkNewDay calls this too, using overlay key 4937.
    /// </summary>
    public static bool GetTrialBoss(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x25);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x25);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool GetWorldBossInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x26);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x26);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    //				--每日任务列表
    public static bool GetDayTask(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // This request is part of the daily refresh batch. Its key 4939 comes from 0x27, which is
        // 39.
        if (wait)
            waitRecv(packHead_0x0031, 0x27);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x27);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--新手指导情况
    public static bool GetNewGuide(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x28);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x28);
        createPack.createOver();


        return send(createPack.ToArray(), cb_recv);
    }
    //		--发送是否战斗中
    public static bool ReqIsFighting(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x29);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x29);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--强化材料刷新次数
    public static bool GetWeaponResetCnt(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // This request is refreshed on each date change by checkNewDay, under key 4942.
        if (wait)
            waitRecv(packHead_0x0031, 0x2A);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x2A);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--当前已经接的任务
    public static bool GetHaveTask(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // This is the last request in the daily refresh batch, under key 4943 (0x2B is 43).
        if (wait)
            waitRecv(packHead_0x0031, 0x2B);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x2B);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--BOSS房间人数
    public static bool GetBossRoomNum(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x2C);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x2C);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--祈魂信息
    public static bool GetQihunInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x2D);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x2D);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--大富翁信息
    public static bool GetCheckerboardInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x2E);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x2E);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool GetEscortInfo(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0031, 0x2F);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x2F);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool GetWorldBossAttackRank(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Sub-command 0x30 is decimal 48, so a waiting request here gets key 4948. That is the
        // highest key in the 0x0031 group.
        if (wait)
            waitRecv(packHead_0x0031, 0x30);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0031);
        createPack.addByte(0x30);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    #endregion

    #region 0x0033	
    /// <summary>
    ///	获取物品信息
    /// 先从全局变量中找物品信息，如果没有则向服务器请求
    /// </summary>
    /// <param name="id"></param>
    /// <param name="cb"></param>
    /// <param name="UpdateAll">强制下载服务器最新数据</param>
    public static void GetItemInfo(uint id, Action<itemInfo> cb, bool UpdateAll = false)
    {
        //  不强制更新时，找全局变量
        if (!UpdateAll && (Common.Singleton<GameData>.Instance._dTmpItem.ContainsKey(id)))
        {
            // A cache hit calls cb at once, inside this call, and sends nothing. Callers must
            // allow cb to run either immediately or later from a reply.
            cb(Common.Singleton<GameData>.Instance._dTmpItem[id]);
            return;
        }

        // A cache miss, or UpdateAll being true, always goes to the server with the waiting
        // overlay enabled. Even with UpdateAll, a cached entry is passed over. The reply is
        // decoded by fn_0x33_0x01 and handed to cb. This method does not write the decoded item
        // back into _dTmpItem.
        getItemInfo(id, true, (s, p, d) =>
        {
            itemInfo tmp = d.fn_0x33_0x01(p, s);
            cb(tmp);
        });
    }
    //				--物品信息
    static bool getItemInfo(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The item id goes out as four bytes under 0x0033/0x01, with wait key 5101. GetItemInfo is
        // the only caller shown, and it always passes wait as true.
        if (wait)
            waitRecv(packHead_0x0033, 0x01);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x01);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--宝宝信息
    public static bool GetPetInfo(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The pet id is written as four bytes, with wait key 5102. The layout is the same as
        // getItemInfo except for the sub-command.
        if (wait)
            waitRecv(packHead_0x0033, 0x02);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x02);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--邮件信息
    public static bool GetMailInfo(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0033, 0x03);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x03);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--兑换物品信息
    public static bool GetTradeItemInfo(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0033, 0x04);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x04);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--请求玩家信息(如果是玩家自己的ID，直接从全局数据中返回)
    public static void GetPlayerInfo(uint id, Action<playerInfo> cb, bool UpdateAll = false, bool wait = true)
    {
        //  请求自己的ID
        if (!UpdateAll)
        {
            // The player's own id is checked before the _dPlayerInfo cache. Own info is therefore
            // always rebuilt from _roleInfo by createPinfo, even if the cache also holds an entry
            // for that id.
            if (id == Common.Singleton<GameData>.Instance._roleInfo.playerid)
            {
                cb(Common.Singleton<GameData>.Instance._roleInfo.createPinfo());
                return;
            }
            //  全局数据中直接返回
            if (Common.Singleton<GameData>.Instance._dPlayerInfo.ContainsKey(id))
            {
                cb(Common.Singleton<GameData>.Instance._dPlayerInfo[id]);
                return;
            }
        }

        // The single id is wrapped in a one-element list so that the shared getPlayerInfo builder
        // can be used. Unlike the list overload, this path passes the caller's wait value through,
        // so by default it opens overlay key 5105.
        List<uint> lsId = new List<uint>() { id };
        getPlayerInfo(lsId, wait, (s, p, d) =>
        {
            var lstmp = d.fn_0x33_0x05(p, s);
            // cb runs only when the reply decodes to at least one entry. An empty decoded list
            // means cb is never called for this request.
            if (lstmp.Count > 0) cb(lstmp[0]);
        });
    }
    //				--请求玩家信息
    public static void GetPlayerInfo(List<uint> lsId, Action<List<playerInfo>> cb, bool UpdateAll = false, bool wait = true)
    {
        // lsPlayers collects entries found locally and, later, the decoded server entries. Its
        // reference is captured by the reply lambda below.
        List<playerInfo> lsPlayers = new List<playerInfo>();
        if (!UpdateAll)
        {
            //  请求自己的ID
            for (int i = lsId.Count - 1; i >= 0; i--)
            {
                // The loop walks lsId from the end so that RemoveAt does not shift entries it has
                // not yet visited. The caller's list is changed in place. For example, with ids
                // [own, 7, 9] and 9 cached, lsPlayers becomes [info9, own] and lsId is left as
                // [7].
                if (lsId[i] == Common.Singleton<GameData>.Instance._roleInfo.playerid)
                {
                    lsPlayers.Add(Common.Singleton<GameData>.Instance._roleInfo.createPinfo());
                    lsId.RemoveAt(i);
                    continue;
                }
                //  全局数据中直接返回
                if (Common.Singleton<GameData>.Instance._dPlayerInfo.ContainsKey(lsId[i]))
                {
                    lsPlayers.Add(Common.Singleton<GameData>.Instance._dPlayerInfo[lsId[i]]);
                    lsId.RemoveAt(i);
                    continue;
                }
            }

            // The ids left over are sent with wait false, even when every id was found locally and
            // the count byte is 0. cb is called only from the reply handler, with the local
            // entries first and then the decoded ones, so it never runs if no reply arrives.
            getPlayerInfo(lsId, false, (s, p, d) =>
            {
                lsPlayers.AddRange(d.fn_0x33_0x05(p, s));
                cb(lsPlayers);
            });
        }
        else
        {
            // With UpdateAll set, lsId is sent unchanged and is not modified. cb receives only
            // what the server returns.
            getPlayerInfo(lsId, false, (s, p, d) =>
            {
                cb(d.fn_0x33_0x05(p, s));
            });
        }
    }
    static bool getPlayerInfo(List<uint> lsId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0033, 0x05);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x05);
        // The id count is a single byte, while the loop below writes every id. The list should
        // therefore hold at most 255 ids; a list of 256 would write a count of 0 followed by all
        // 256 ids.
        createPack.addByte((byte)lsId.Count);
        for (int i = 0; i < lsId.Count; i++)
        {
            createPack.addInt(lsId[i]);
        }

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--获取其它玩家在线状态
    public static bool GetPlayerOnLineState(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Asks for another player's online state by their four-byte id. The wait key is 5106.
        if (wait)
            waitRecv(packHead_0x0033, 0x06);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x06);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //				--请求队伍信息
    public static bool GetTeamInfo(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Requests a team by its four-byte id under sub-command 0x07, with wait key 5107.
        if (wait)
            waitRecv(packHead_0x0033, 0x07);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x07);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    /// <summary>
    /// The payload is the four-byte vedioId. The wait key is 5108.
    /// </summary>
    public static bool GetVedioInfo(uint vedioId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0033, 0x08);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x08);
        createPack.addInt(vedioId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool GetPlayerFightPet(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0033, 0x09);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x09);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--获取队伍体力信息
    public static bool GetTeamVit(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Has no payload, unlike the other 0x0033 requests, which carry an id. The wait key is
        // 5110 (0x0A is 10).
        if (wait)
            waitRecv(packHead_0x0033, 0x0A);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x0A);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--获取章节进度
    public static bool GetChapterProgress(byte chapter, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The chapter number is a single byte, so chapters from 0 to 255 can be requested. The
        // wait key is 5111.
        if (wait)
            waitRecv(packHead_0x0033, 0x0B);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0033);
        createPack.addByte(0x0B);
        createPack.addByte(chapter);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    #endregion
    #region 0x0035

    //  --移动到地点
    public static bool moveTo(uint mapId, bool isChangeScene, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        MAPID mid = new MAPID();
        mid.mapId = mapId;

        if (wait)
            waitRecv(packHead_0x0035, 0x01);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x01);

        createPack.addInt(mapId);
        // The scene-change flag is sent as one byte, 1 or 0. It follows the four-byte mapId,
        // giving a five-byte payload under 0x0035/0x01 (wait key 5301).
        byte c = isChangeScene ? (byte)1 : (byte)0;
        createPack.addByte(c);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --修炼升级
    public static bool PracticeUpgrade(ushort slot, ushort price, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // slot and price are written as two bytes each, slot first. A price above 65535 cannot be
        // passed here, because the parameter is a ushort.
        if (wait)
            waitRecv(packHead_0x0035, 0x02);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x02);
        createPack.addShort(slot);
        createPack.addShort(price);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --孵蛋
    public static bool Hatch(ushort slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The hatch request sends only the two-byte slot. The hatched pet is fetched separately
        // with GetHatchPet (sub-command 0x04).
        if (wait)
            waitRecv(packHead_0x0035, 0x03);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x03);
        createPack.addShort(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --请求孵化得到的宝宝
    public static bool GetHatchPet(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x04);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x04);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --物品上架
    public static bool PutOnSale_Item(ushort slot, Int16 count, Int32 price, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x05);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x05);
        createPack.addShort(slot);
        // The signed count and price are cast to unsigned types, which keeps their bits. For
        // example, a count of -1 goes out as 65535 and a price of -1 goes out as 4294967295. The
        // payload is slot (2 bytes) + count (2) + price (4) = 8 bytes.
        createPack.addShort((ushort)count);
        createPack.addInt((uint)price);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --雇佣玩家
    public static bool employPlayer(uint playerId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The player to hire is identified by a four-byte id. The wait key is 5306.
        if (wait)
            waitRecv(packHead_0x0035, 0x06);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x06);
        createPack.addInt(playerId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --续费雇佣道具
    public static bool ContinueOnSale_Item(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x07);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x07);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --购买雇佣的体力
    public static bool buyEmployerVit(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Sends the four-byte id with sub-command 0x08, under wait key 5308.
        if (wait)
            waitRecv(packHead_0x0035, 0x08);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x08);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --下架拍卖品
    public static bool TakeOnSale_Item(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x09);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x09);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --使用技能书
    public static bool UseTacticalBook(ushort slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Only the inventory slot of the book is sent, as two bytes. The wait key is 5310.
        if (wait)
            waitRecv(packHead_0x0035, 0x0A);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x0A);
        createPack.addShort(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --兑换拍卖
    public static bool ExchangeBuy(uint tradeId, ushort typeId, Int16 count, Int32 price, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x0B);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x0B);
        // The payload is tradeId (4 bytes), typeId (2), count (2) and price (4): 12 bytes in this
        // fixed order. count and price are narrowed the same way as in PutOnSale_Item, so negative
        // values keep their bit pattern.
        createPack.addInt(tradeId);
        createPack.addShort(typeId);
        createPack.addShort((ushort)count);
        createPack.addInt((uint)price);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --领取兑换物品的金币
    public static bool TakeExchangeMoney(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Has no payload; the wait key is 5312 (0x0C is 12).
        if (wait)
            waitRecv(packHead_0x0035, 0x0C);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x0C);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --下架拍卖物品
    public static bool PutOffSale_Item(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // This request and TakeOnSale_Item both send a four-byte id, but they use different
        // sub-commands: 0x0D here and 0x09 there.
        if (wait)
            waitRecv(packHead_0x0035, 0x0D);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x0D);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --开始祈魂
    public static bool Qihun(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x0E);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x0E);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --签到
    public static bool Signin(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Signing in has no payload and uses wait key 5315.
        if (wait)
            waitRecv(packHead_0x0035, 0x0F);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x0F);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --合成
    public static bool Compound(ushort typeId, ushort num, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x10);

        // typeId and num are two bytes each, so a single request can ask for at most 65535.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x10);
        createPack.addShort(typeId);
        createPack.addShort(num);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --购买金币
    public static bool BuyCoins(Int32 ratio, ushort count, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x11);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x11);
        // ratio is cast from Int32 to uint before writing, so a negative ratio is sent as its
        // two's-complement value. count follows as two bytes. sellCoins uses the same layout under
        // 0x4F.
        createPack.addInt((uint)ratio);
        createPack.addShort(count);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --购买体力
    public static bool BuyStrengh(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Has no payload; the wait key is 5318 (0x12 is 18).
        if (wait)
            waitRecv(packHead_0x0035, 0x12);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x12);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --武器强化
    public static bool WeaponStrengthen(ushort slot, byte skillIdx, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x13);

        // The slot is written as two bytes, then skillIdx as one byte, giving a three-byte
        // payload. The wait key is 5319.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x13);
        createPack.addShort(slot);
        createPack.addByte(skillIdx);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --洗练
    public static bool WeaponResetAttr(ushort slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Sends only the two-byte slot; the wait key is 5320.
        if (wait)
            waitRecv(packHead_0x0035, 0x14);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x14);
        createPack.addShort(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --拆分装备碎片
    public static bool EquipSplit(ushort slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Splitting and making equipment (0x15 and 0x16) both send just a two-byte slot. Only the
        // sub-command tells them apart.
        if (wait)
            waitRecv(packHead_0x0035, 0x15);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x15);
        createPack.addShort(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --碎片合成装备
    public static bool MakeEquip(ushort slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x16);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x16);
        createPack.addShort(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --领取装备等待赠送
    public static bool getWorkReward(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x17);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x17);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --使用祈魂石头
    public static bool useQiHunStone(ushort slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The stone's slot is sent as two bytes under key 5324.
        if (wait)
            waitRecv(packHead_0x0035, 0x18);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x18);
        createPack.addShort(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --移动道具
    public static bool ItemChangeSlot(ushort slot, ushort tarSlot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x19);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x19);
        // The source slot is written before the target slot. Swapping the arguments would move the
        // item the other way.
        createPack.addShort(slot);
        createPack.addShort(tarSlot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --角色升级
    public static bool RoleLvUp(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Has no payload; the wait key is 5326 (0x1A is 26).
        if (wait)
            waitRecv(packHead_0x0035, 0x1A);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x1A);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --技能升级
    public static bool SkillLvUp(byte id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The skill id is a single byte here, unlike the ushort skillId that queryUseSkill sends
        // during a fight.
        if (wait)
            waitRecv(packHead_0x0035, 0x1B);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x1B);
        createPack.addByte(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --取消战场匹配
    public static bool CancelPvp(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Cancelling matching (0x1C) and starting it with IntoPvp (0x1F) have no payload. They get
        // wait keys 5328 and 5331.
        if (wait)
            waitRecv(packHead_0x0035, 0x1C);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x1C);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --读取邮件
    public static bool ReadMail(uint mailId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x1D);

        // The four-byte mail id is sent here. DelMail and TakeMailAttachment use the same layout
        // with sub-commands 0x1E and 0x3B.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x1D);
        createPack.addInt(mailId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --删除邮件
    public static bool DelMail(uint mailId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x1E);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x1E);
        createPack.addInt(mailId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --开始战场匹配
    public static bool IntoPvp(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x1F);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x1F);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --开始竞技场战斗
    public static bool SportsFight(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x20);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x20);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    //  --商店出售物品
    public static bool ShopSell(ushort slot, ushort count, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x21);

        // Selling writes the two-byte slot and then a two-byte count. The wait key is 5333.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x21);
        createPack.addShort(slot);
        createPack.addShort(count);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --商店购买物品
    public static bool ShopBuy(SHOP shopType, ushort typeId, ushort cnt, int price, PRICE_TYPE pType, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x22);

        // The payload is shop type (1 byte), typeId (2), cnt (2), price (4) and price type (1): 10
        // bytes. Both enums are narrowed to one byte, and the int price is written with its bits
        // unchanged as a uint.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x22);
        createPack.addByte((byte)shopType);
        createPack.addShort(typeId);
        createPack.addShort(cnt);
        createPack.addInt((uint)price);
        createPack.addByte((byte)pType);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --离开战斗房间
    public static bool LeaveFightRoom(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Has no payload; the wait key is 5335 (0x23 is 35).
        if (wait)
            waitRecv(packHead_0x0035, 0x23);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x23);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --装备品质提升
    public static bool equipQualityUp(byte itemSlot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The item slot here is a single byte, unlike the two-byte slots most item requests write,
        // so only slots 0 to 255 can be addressed.
        if (wait)
            waitRecv(packHead_0x0035, 0x24);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x24);
        createPack.addByte(itemSlot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --装备品质移除
    public static bool equipQualityMoveTo(byte srcSlot, byte tarSolt, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x25);

        // The source slot and then the target slot are each written as one byte, the same narrow
        // range as equipQualityUp.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x25);
        createPack.addByte(srcSlot);
        createPack.addByte(tarSolt);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--创建队伍
    public static bool CreateTeam(string teamDes, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The team description is written with addString_word, using the same second argument as
        // chat text and mail content. The wait key is 5338.
        if (wait)
            waitRecv(packHead_0x0035, 0x26);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x26);
        createPack.addString_word(teamDes, 0);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--退出队伍
    public static bool ExitTeam(uint playerid, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x27);

        // The four-byte player id is written under 0x27 (key 5339). RefuseJoinTeam and
        // AcceptJoinTeam use the same layout with 0x29 and 0x2A.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x27);
        createPack.addInt(playerid);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--要求入队
    public static bool RequestJoinTeam(uint teamId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x28);

        // A join request sends the four-byte team id, not a player id. The wait key is 5340.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x28);
        createPack.addInt(teamId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--拒绝入队
    public static bool RefuseJoinTeam(uint playerId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x29);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x29);
        createPack.addInt(playerId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    //		--接受入队
    public static bool AcceptJoinTeam(uint playerId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x2A);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x2A);
        createPack.addInt(playerId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--保存单人阵型
    public static bool SaveSingleTeam(teamInfo tInfo, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x2B);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x2B);
        // The tactic is sent as one byte, followed by exactly three pairs of four-byte objId and
        // one-byte pos: 1 + 3*5 = 16 bytes. lsPlayerInfo must hold at least three entries, and any
        // entries beyond the third are not sent.
        createPack.addByte((byte)tInfo.tactical);
        for (byte i = 0; i < 3; i++)
        {
            createPack.addInt(tInfo.lsPlayerInfo[i].objId);
            createPack.addByte(tInfo.lsPlayerInfo[i].pos);
        }
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool setFightPet(uint petId, PETSTATE state, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x2C);

        // The pet id is written as four bytes, then the PETSTATE value narrowed to one byte. The
        // wait key is 5344.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x2C);
        createPack.addInt(petId);
        createPack.addByte((byte)state);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    //		--保存多人阵型
    public static bool SaveOnlineTeam(teamInfo tInfo, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x2D);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x2D);
        // Uses the same fixed three-entry layout as SaveSingleTeam, but under sub-command 0x2D
        // (key 5345), so the two saves differ only in that byte.
        createPack.addByte((byte)tInfo.tactical);
        for (byte i = 0; i < 3; i++)
        {
            createPack.addInt(tInfo.lsPlayerInfo[i].objId);
            createPack.addByte(tInfo.lsPlayerInfo[i].pos);
        }
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool IntoGateFight(uint mapId, teamInfo tInfo, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x2E);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x2E);
        // The payload is the four-byte mapId alone. The wait key is 5346.
        createPack.addInt(mapId);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool ExitGateFight(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x2F);

        // Exiting, starting and joining a gate fight (0x2F, 0x30, 0x31) carry no payload. Their
        // wait keys are 5347, 5348 and 5349.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x2F);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool StartGateFight(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x30);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x30);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool JoinGateFight(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x31);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x31);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --使用道具
    public static bool UseItem(ushort slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x32);

        // Using an item sends only its two-byte slot, under key 5350 (0x32 is 50).
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x32);
        createPack.addShort(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool UsePetBook(uint petId, byte skillIdx, ushort slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x33);

        // The fields go out as petId (4 bytes), skillIdx (1) and slot (2), in that order, for a
        // seven-byte payload.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x33);
        createPack.addInt(petId);
        createPack.addByte(skillIdx);
        createPack.addShort(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    //  --使用宠物道具
    public static bool UsePetItem(uint petId, ushort slot, Int16 num = 1, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x34);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x34);
        createPack.addInt(petId);
        createPack.addShort(slot);
        // num defaults to 1 and is cast from Int16 to ushort. A negative count is sent as its bit
        // pattern, so -1 becomes 65535.
        createPack.addShort((ushort)num);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    //		--解锁宝宝技能
    public static bool UnlockPetSkill(uint id, byte slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x35);

        // Both unlocking and forgetting a pet skill send the four-byte pet id and then a one-byte
        // skill slot. They differ only in the sub-command, 0x35 or 0x36.
        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x35);
        createPack.addInt(id);
        createPack.addByte(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--宝宝技能遗忘
    public static bool ForgetPetSkill(uint id, byte slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x36);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x36);
        createPack.addInt(id);
        createPack.addByte(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    //  --野外宝宝放生
    public static bool PetRelease(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Releasing a pet sends only its four-byte id; the wait key is 5355.
        if (wait)
            waitRecv(packHead_0x0035, 0x37);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x37);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --宝宝升星
    public static bool PetUpStar(uint id, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Sends the four-byte pet id under key 5356 (0x38 is 56).
        if (wait)
            waitRecv(packHead_0x0035, 0x38);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x38);
        createPack.addInt(id);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --使用藏宝图
    public static bool UseTreasureMap(ushort slot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x39);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x39);
        createPack.addShort(slot);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --重置妖塔层数
    public static bool ResetTowerFightCnt(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Has no payload; the wait key is 5358 (0x3A is 58).
        if (wait)
            waitRecv(packHead_0x0035, 0x3A);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x3A);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --领取邮件附件
    public static bool TakeMailAttachment(uint mailId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x3B);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x3B);
        createPack.addInt(mailId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--完成新手指导
    public static bool FinishGuide(dataDefine.NEWGUIDE_TYPE type, byte value, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x3C);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x3C);
        // The guide type is narrowed to one byte, and value follows as a second byte.
        createPack.addByte((byte)type);
        createPack.addByte(value);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    //		--自动闯关
    public static bool GateSweep(uint mapId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The sweep sends the four-byte mapId, under key 5361.
        if (wait)
            waitRecv(packHead_0x0035, 0x3D);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x3D);
        createPack.addInt(mapId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //		--领取每日任务奖励
    public static bool GetDayTaskReward(ushort taskId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The task id is two bytes here, matching the taskId that FinishTask sends.
        if (wait)
            waitRecv(packHead_0x0035, 0x3E);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x3E);
        createPack.addShort(taskId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool RequestTask(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Requesting a task has no payload and uses wait key 5363.
        if (wait)
            waitRecv(packHead_0x0035, 0x3F);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x3F);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);

    }

    public static bool FinishTask(ushort taskId, Task.TaskType type, byte typeCnt, List<ushort> lsSlot, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x40);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x40);
        createPack.addShort(taskId);
        createPack.addByte((byte)type);
        // typeCnt is written and then that many two-byte slots are read from lsSlot, so lsSlot
        // needs at least typeCnt entries and any extra entries are ignored. For example, typeCnt 2
        // with lsSlot [4, 9] gives taskId, type, 2, 4, 9: 2+1+1+2+2 = 8 payload bytes.
        createPack.addByte(typeCnt);
        for (int i = 0; i < typeCnt; i++)
        {
            createPack.addShort(lsSlot[i]);
        }
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --请求进入首领房间
    public static bool reqIntoBossRoom(uint mapId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Entering (0x41) and cancelling (0x42) a boss room both send the four-byte mapId. Their
        // keys are 5365 and 5366.
        if (wait)
            waitRecv(packHead_0x0035, 0x41);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x41);
        createPack.addInt(mapId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }
    //  --取消首领房间
    public static bool cancelBossRoom(uint mapId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x42);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x42);
        createPack.addInt(mapId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool TowerFight(teamInfo tInfo, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x43);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x43);
        createPack.addByte((byte)tInfo.tactical);

        // Unlike SaveSingleTeam, this writes every entry in lsPlayerInfo and puts no count field
        // before them. Two entries, for example, give a payload of 1 + 2*5 = 11 bytes.
        for (byte i = 0; i < tInfo.lsPlayerInfo.Count; i++)
        {
            teamInfo.pInfo info = tInfo.lsPlayerInfo[i];
            createPack.addInt(info.objId);
            createPack.addByte(info.pos);
        }
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv); 
    }

    public static bool TrialFight(byte bossIdx, teamInfo tInfo, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x44);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x44);
        // bossIdx comes before the tactic byte. After it, the entry list is written in the same
        // open-ended way as in TowerFight.
        createPack.addByte(bossIdx);
        createPack.addByte((byte)tInfo.tactical);

        for (byte i = 0; i < tInfo.lsPlayerInfo.Count; i++)
        {
            teamInfo.pInfo info = tInfo.lsPlayerInfo[i];
            createPack.addInt(info.objId);
            createPack.addByte(info.pos);
        }
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool OpenChapterBox(byte chapter, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Opening a chapter box sends a one-byte chapter, the same range as GetChapterProgress.
        // The wait key is 5369.
        if (wait)
            waitRecv(packHead_0x0035, 0x45);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x45);
        createPack.addByte(chapter);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool AnswerCorrect(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The answer and dice requests (0x46, 0x47, 0x48) have no payload and use keys 5370, 5371
        // and 5372.
        if (wait)
            waitRecv(packHead_0x0035, 0x46);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x46);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool Throwthedice(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x47);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x47);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool BuyDice(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x48);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x48);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool getDartbox(byte dartType, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x49);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x49);
        // The dart type is a single byte, and the wait key is 5373. The finish, fight and plunder
        // requests after it send no payload.
        createPack.addByte(dartType);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool finishDartbox(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x4A);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x4A);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool requestDartFight(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x4B);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x4B);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool plunderDart(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x4C);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x4C);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool roleAttrPoints(ushort str, ushort msg, ushort vit, ushort agi, ushort feat, ushort lucky, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x4D);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x4D);
        // Six attribute values are written as two bytes each in a fixed order: str, msg, vit, agi,
        // feat, lucky. That makes a 12-byte payload, and swapping arguments would assign points to
        // the wrong attribute.
        createPack.addShort(str);
        createPack.addShort(msg);
        createPack.addShort(vit);
        createPack.addShort(agi);
        createPack.addShort(feat);
        createPack.addShort(lucky);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool buyVIPBox(byte boxIdx, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x4E);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x4E);
        // The box index is a single byte. The wait key is 5378 (0x4E is 78).
        createPack.addByte(boxIdx);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool sellCoins(Int32 ratio, ushort count, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x4F);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x4F);
        createPack.addInt((uint)ratio);
        createPack.addShort(count);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool getBackCoinOrder(Int32 ratio, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x50);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x50);
        // Only the ratio is sent, cast from Int32 to uint, to pick the order to take back. The
        // wait key is 5380.
        createPack.addInt((uint)ratio);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool getWorldBossBox(byte boxId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x51);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x51);
        // The box id is one byte; the request that follows, getWorldBossRank, has no payload.
        createPack.addByte(boxId);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool getWorldBossRank(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0035, 0x52);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x52);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool worldBossFight(bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Has no payload; the wait key is 5383 (0x53 is 83), the last of the sequential 0x0035
        // sub-commands.
        if (wait)
            waitRecv(packHead_0x0035, 0x53);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0x53);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    //  --活动兑换
    public static bool activeExchange(byte type, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // This sub-command sits far from the others. 0xF0 is 240, so the wait key is 53*100+240 =
        // 5540.
        if (wait)
            waitRecv(packHead_0x0035, 0xF0);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0035);
        createPack.addByte(0xF0);
        createPack.addByte(type);

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    #endregion
    #region 0x0039
    public static bool queryAddFriend(uint friendId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // Friend requests send the four-byte friend id. Sub-commands 0x01, 0x02 and 0x03 give wait
        // keys 5701, 5702 and 5703.
        if (wait)
            waitRecv(packHead_0x0039, 0x01);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0039);
        createPack.addByte(0x01);
        createPack.addInt(friendId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool acceptAddFriend(uint friendId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0039, 0x02);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0039);
        createPack.addByte(0x02);
        createPack.addInt(friendId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool deleteFriend(uint friendId, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0039, 0x03);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0039);
        createPack.addByte(0x03);
        createPack.addInt(friendId);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool SendChat(CHAT_TYPE type, string content, uint playerId = 0, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0039, 0x04);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0039);
        createPack.addByte(0x04);
        // The 0x00 byte written here marks a text message. SendChatVoice writes 0x01 in the same
        // place. Both use sub-command 0x04 and therefore share wait key 5704.
        createPack.addByte(0x00);
        createPack.addByte((byte)type);
        // The target player id is written only for private chat. For a private message the content
        // therefore starts four bytes later than for other chat types.
        if (type == CHAT_TYPE.CHAT_PRIVATE)
            createPack.addInt(playerId);

        createPack.addString_word(content, 0);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    public static bool SendChatVoice(CHAT_TYPE type, float[] data, uint playerId = 0, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        if (wait)
            waitRecv(packHead_0x0039, 0x04);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0039);
        createPack.addByte(0x04);
        createPack.addByte(0x01);
        createPack.addByte((byte)type);
        if (type == CHAT_TYPE.CHAT_PRIVATE)
            createPack.addInt(playerId);

        // The length is the number of bytes, four per float sample, narrowed to ushort. For
        // example, 1000 samples give 4000. From 16384 samples on the value wraps: 16384*4 = 65536
        // becomes 0.
        createPack.addShort((ushort)(data.Length * 4));
        for (int i = 0; i < data.Length; i++)
        {
            // BitConverter uses the device's byte order, so each float goes out in the client
            // machine's endianness, four bytes per sample.
            byte[] b = BitConverter.GetBytes(data[i]);
            createPack.addArray(b);
        }

        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    #endregion

    #region 0x0039

    public static bool sendMail(uint id, string content, ushort slot, ushort count, bool wait = true, Action<uint, ParsePack, deal_recv> cb_recv = null)
    {
        // The fields are written in the order recipient id, content, slot, count. Slot and count
        // are two bytes each. Sub-command 0x05 gives wait key 5705.
        if (wait)
            waitRecv(packHead_0x0039, 0x05);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0039);
        createPack.addByte(0x05);
        createPack.addInt(id);
        createPack.addString_word(content, 0);
        createPack.addShort(slot);
        createPack.addShort(count);
        createPack.createOver();

        return send(createPack.ToArray(), cb_recv);
    }

    #endregion

    #region 0x0041
    public static bool queryRoundBegin(byte round, bool wait = false)
    {
        // The round actions default to wait false and pass a null handler to send. The overlay key
        // would be 6501 if wait were set.
        if (wait)
            waitRecv(packHead_0x0041, 0x01);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0041);
        createPack.addByte(0x01);
        createPack.addByte(round);
        createPack.createOver();

        return send(createPack.ToArray(), null);
    }

    public static bool queryUseSkill(byte round, ushort skillId, byte pos, bool wait = false)
    {
        if (wait)
            waitRecv(packHead_0x0041, 0x02);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0041);
        createPack.addByte(0x02);
        createPack.addByte(round);
        // The round is written as one byte, the skill id as two bytes and the target position as
        // one byte, for a four-byte payload.
        createPack.addShort(skillId);
        createPack.addByte(pos);
        createPack.createOver();

        return send(createPack.ToArray(), null);
    }

    public static bool queryChange(byte round, Fight_UI_Control.eCHANGE_POS cp, bool wait = false)
    {
        if (wait)
            waitRecv(packHead_0x0041, 0x03);

        CreatePack createPack = new CreatePack();
        createPack.createHeader();
        createPack.addShort(packHead_0x0041);
        createPack.addByte(0x03);
        createPack.addByte(round);
        // The change-position enum is narrowed to one byte after the round byte.
        createPack.addByte((byte)cp);
        createPack.createOver();

        return send(createPack.ToArray(), null);
    }

    #endregion
    //	***********************************************
    #region

    static void waitRecv(ushort cmd, byte subcmd)
    {
        // Each main command and sub-command pair maps to a single key. For example, 0x0035 with
        // 0x1A gives 53*100+26 = 5326, and 0x0031 with 0x01 gives 4901. The overlay is opened
        // before the packet is built, so it shows even if the send that follows returns false.
        uint key = cmd * (uint)100 + subcmd;

        // On timeout, the handler closes the overlay it was given, closes the socket and then
        // starts the reconnect coroutine. That coroutine closes the socket once more.
        Common.Singleton<showWaiting>.Instance.show(WAIT_TIME, key, (x) =>
        {
            Common.Singleton<showWaiting>.Instance.close(x);
            Common.DDOLSingleton<socket>.Instance.closeSocket();
            sendFailedDeal();
        });
    }
    static void sendFailedDeal()
    {
        // sendPack is not a MonoBehaviour, so the coroutine is hosted on the comStart singleton.
        // The same method is also passed to socket.send as its failure callback.
        Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(reConnect());
    }
    static IEnumerator reConnect()
    {
        // The socket is closed first and the coroutine waits one frame before showing the message
        // box.
        Common.DDOLSingleton<socket>.Instance.closeSocket();
        yield return null;
        // When the box's button is pressed, the box closes, the socket is closed again, and
        // changeScreen loads the newLogin scene with no argument. Every failure path therefore
        // ends at login.
        Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("和服务器断开连接!!!", (x) =>
        {
            x.Close();
            Common.DDOLSingleton<socket>.Instance.closeSocket();
            Common.DDOLSingleton<changeScreen>.Instance.change<cg_newLogin>("newLogin", null);
        });
    }
    static bool send(byte[] pack, Action<uint, ParsePack, deal_recv> cb_recv)
    {
        // checkNewDay runs before this packet is handed to the socket. On a change of date, the
        // six refresh requests are sent ahead of the caller's packet.
        checkNewDay();
        return Common.DDOLSingleton<socket>.Instance.send(pack, cb_recv, sendFailedDeal);
    }

    static void checkNewDay()
    {
        // The current time comes from getTimeStamp, converted to a DateTime. While dayIndex is
        // still 0, no refresh is run, so the first qualifying send after startup only records the
        // day.
        DateTime ctime = Common.COM.ConvertTimeToDateTime(Common.COM.getTimeStamp());
        if (ctime.Year >= 2018 && dayIndex == 0)
        {
            // The day number is Year * 10000 + Month * 100 + Day, so 5 March 2018 gives 20180305.
            // It is stored on the first send where the year check passes.
            dayIndex = ctime.Year * 10000 + ctime.Month * 100 + ctime.Day;
        }
        // Later sends compare against that number. 6 March 2018 gives 20180306, which is above
        // 20180305, so the daily refresh below runs once.
        if (dayIndex != 0 && ctime.Year * 10000 + ctime.Month * 100 + ctime.Day > dayIndex)
        {
            // dayIndex is updated before the refresh calls. Each of those calls goes through send
            // and back into checkNewDay, which now finds the same day and returns. If the
            // assignment came after the calls, each nested send would start the refresh again.
            dayIndex = ctime.Year * 10000 + ctime.Month * 100 + ctime.Day;
            // The refresh calls use the default wait of true and no handler, so each opens its own
            // overlay, with keys 4907, 4936, 4937, 4939, 4942 and 4943 in call order.
            GetFatigue();
            GetTowerInfo();
            GetTrialBoss();
            GetDayTask();
            GetWeaponResetCnt();
            GetHaveTask();
        }
    }
    #endregion
}
