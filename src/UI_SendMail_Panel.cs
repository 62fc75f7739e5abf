/*
 * Composes a mail to one receiver and can attach one item picked from a backpack panel. initData
 * fills in the receiver and shows the attachment area only when the player holds the configured
 * item that sending attachments needs. Picking a backpack item loads it into item0, and SendMail
 * passes the receiver id, the text and item0's slot and number to the caller's callback. Hiding
 * the panel clears the label, the text and the attachment.
 */
using System;

using UnityEngine;
using Common;
using structDefine;

public class UI_SendMail_Panel : _baseUi
{
    public struct SendMailStruct
    {
        //收件人
        public UInt32 receiverId;
        //收件人名字
        public string receiverName;
        //发送邮件
        public Action<uint, string ,ushort, ushort> cb_sendMail;
        //打开背包
        public Action OpenPack;
    }

    public GameObject sendBtn;
    //收件人
    public UILabel recieverLabel;
    public UIInput contentInput;
    //道具panel
    public UIPanel itemContent;
    public SendMailItem item0;
    public BackbagPanel backbagPanel;

    private SendMailStruct data;
    BackbagItem curItem;

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        cb_finished(this);
    }

    public override void onShow()
    {
    }

    public override void onHide()
    {
        Clear();
    }
    public override void setSortOrder(int sortOrder)
    {
        base.gameObject.GetComponent<UIPanel>().depth = sortOrder;
        base.gameObject.GetComponent<UIPanel>().sortingOrder = sortOrder;

        // Layers go up by one each: item area, then backpack, then the backpack's scroll list on
        // top.
        itemContent.depth = sortOrder + 1;
        itemContent.sortingOrder = sortOrder + 1;

        backbagPanel.GetComponent<UIPanel>().depth = sortOrder + 2;
        backbagPanel.GetComponent<UIPanel>().sortingOrder = sortOrder + 2;
        backbagPanel.transform.Find("Scroll").GetComponent<UIPanel>().depth = sortOrder + 3;
        backbagPanel.transform.Find("Scroll").GetComponent<UIPanel>().sortingOrder = sortOrder + 3;
    }
    void Awake()
    {
        UIEventListener.Get(sendBtn).SetHande(SendMail);
        UIEventListener.Get(item0.gameObject).SetHande(OpenPack);
        // Clicking the panel's own background closes it along with the backpack popup.
        UIEventListener.Get(this.transform).SetHande(CloseUI);

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (Texture t, object p) =>
        {
            item0.transform.Find("ItemBg").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/email/siyou_1", null, (Texture t, object p) =>
        {
            this.transform.Find("Bg").GetComponent<UITexture>().mainTexture = t;
        });


        setFont(transform);

        backbagPanel.ItemClickFunc = delegate(BackbagItem item)
        {
            // Clicks on empty slots (info null) are ignored, but curItem is still updated, so
            // clicking an item after an empty slot opens its popup again.
            if (item.info != null)
            {
                backbagPanel.BeClickItem(item);
                item0.InitData(item.info, true);

                // The item popup opens only when a different item is clicked; clicking the same
                // item again just reloads it into the attachment slot.
                if (curItem != item)
                {
                    //item弹出框
                    Common.Singleton<uiMgr>.Instance.showUi<UI_PopupInfo_Panel>(uiDefine.UI_TYPE.UI_POPITEMINFO, (_baseUi ui) =>
                    {
                        UI_PopupInfo_Panel.PoPupStruct temp = new UI_PopupInfo_Panel.PoPupStruct();
                        temp.eqInfo = item.info;
                        temp.canUse = UI_PopupInfo_Panel.ItemCanUse.None;
                        temp.maskShowType = UI_PopupInfo_Panel.MaskShowType.HIDE;
                        ui.transform.localPosition = new Vector3(-365, -55, 0);
                        ui.initData(temp);
                    });

                }
            }
            curItem = item;
        };
        backbagPanel.MinusBtnClickFunc = delegate(BackbagItem item)
        {
            item0.InitData(item.info, false);
        };

    }

    void CloseUI(GameObject go, object[] _params)
    {
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SENDMAIL);
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPBP);
    }
    //发送邮件 内容和附件都为空时不发送
    void SendMail(GameObject go, object[] _params)
    {
        // Whitespace-only text with no attachment sends nothing; only this check trims, and the
        // text is sent untrimmed.
        if (string.IsNullOrEmpty(contentInput.value.Trim()) && item0.info == null)
        {
            return;
        }
        if (data.cb_sendMail != null)
        {
            data.cb_sendMail(data.receiverId, contentInput.value, item0.slot, item0.num);
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SENDMAIL);
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_POPBP);
            // The success message appears as soon as the callback returns, without waiting for a
            // server reply.
            UI_MsgBox.Instance.NewBox("邮件发送成功！");
        }
    }

    //邮件附件
    void OpenPack(GameObject go, object[] _params)
    {
        backbagPanel.gameObject.SetActive(true);
    }


    public override void initData(object _data)
    {
        data = (SendMailStruct)_data;
        recieverLabel.text = data.receiverName;

        itemInfo sendMailItemNeedItem = GameData.Instance._roleInfo.getItemByTypeId(GameData.Instance._ldb.getConfigInfo().sendMailItemNeedItem);
        // Holding at least one of the configured item shows the attachment area and moves the send
        // button to x=58; otherwise the area is hidden and the button moves to x=-2.
        if (sendMailItemNeedItem.itemCount.count > 0)
        {
            sendBtn.transform.localPosition = new Vector3(58, -157, 0);
            itemContent.gameObject.SetActive(true);
        }
        else
        {
            sendBtn.transform.localPosition = new Vector3(-2, -157, 0);
            itemContent.gameObject.SetActive(false);
        }
    }

    private bool SendItemNeedNum(short needNum)
    {
        if (needNum == 0)
        {
            return true;
        }

        itemInfo sendItemNeedItem = GameData.Instance._roleInfo.getItemByTypeId(GameData.Instance._ldb.getConfigInfo().sendMailItemNeedItem);
        if (sendItemNeedItem.itemCount.count < needNum)
        {
            string itemName = Common.Singleton<GameData>.Instance._ldb.getItemDes(Common.Singleton<GameData>.Instance._ldb.getConfigInfo().sendMailItemNeedItem).itemName;
            UI_MsgBox.Instance.NewBox("需要" + needNum + "个" + itemName);
            return false;
        }
        return true;
    }

    void Clear()
    {
        recieverLabel.text = string.Empty;
        contentInput.value = string.Empty;
        item0.Clear();
    }
}
