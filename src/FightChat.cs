using System;
using UnityEngine;

/// <summary>
/// Team chat inside a fight. The typed line goes out through SendChatFunc as team chat; team text
/// arriving while the panel is shown is handed to cb_ReceiveChatFunc with the sender's player id,
/// which fightScene shows as a bubble on that fighter. Voice messages are not shown.
/// </summary>
public class FightChat : _baseUi
{
    /// <summary>Chat type (CHAT_TYPE as a byte), text, private target id (0 for team chat).</summary>
    public Action<byte, string, uint> SendChatFunc;
    /// <summary>Text and the sender's player id.</summary>
    public Action<string, uint> cb_ReceiveChatFunc;

    UIInput input;
    UILabel lastLabel;

    void Awake()
    {
        input = transform.Find("Content/Input").GetComponent<UIInput>();
        lastLabel = transform.Find("Content/Last").GetComponent<UILabel>();
        UIEventListener.Get(transform.Find("Content/Btn_Send")).SetHande(SendClick);
        setFont(transform);
    }

    /// <summary>
    /// Blank lines are not sent; the input is cleared after a send.
    /// </summary>
    void SendClick(GameObject go, params object[] _params)
    {
        string s = input.value;
        if (string.IsNullOrEmpty(s) || s.Trim().Length == 0)
            return;
        if (SendChatFunc != null)
            SendChatFunc((byte)dataDefine.CHAT_TYPE.CHAT_TEAM, s, 0);
        input.value = string.Empty;
    }

    /// <summary>
    /// ts_chat carries: type, text (or float[] voice samples), sender name, head id, is self,
    /// sender player id, is voice.
    /// </summary>
    void cbChat(object[] cmd)
    {
        if (Convert.ToInt32(cmd[0]) != (int)ChatType.Team)
            return;
        string s = cmd[1] as string;
        if (s == null)
            return;
        lastLabel.text = (string)cmd[2] + ": " + s;
        if (cb_ReceiveChatFunc != null)
            cb_ReceiveChatFunc(s, Convert.ToUInt32(cmd[5]));
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished) { cb_finished(this); }

    public override void onShow()
    {
        Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.ts_chat, cbChat);
    }

    public override void onHide()
    {
        Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.ts_chat, cbChat);
        lastLabel.text = string.Empty;
    }

    public override void setSortOrder(int sortOrder)
    {
        transform.GetComponent<UIPanel>().depth = sortOrder;
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
    }

    public override void initData(object data) { }
}
