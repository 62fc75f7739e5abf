/*
 * At startup, routes the join-gate query command to JoinGateFight and chat commands to chatCmd
 * through cmdAssign.
 */
using UnityEngine;
using structDefine;
using Common;

public class golbalCmdListen : DDOLSingleton<golbalCmdListen>
{

    void Awake()
    {
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_queryJoinGate, Singleton<JoinGateFight>.Instance.notify);
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.ts_chat, Singleton<chatCmd>.Instance.notify);
    }

}
