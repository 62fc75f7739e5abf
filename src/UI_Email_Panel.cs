/*
 * Displays the player's mailbox as a list of up to seven visible rows plus a detail pane, and
 * turns clicks into requests through the callbacks in Emailinfo. Server replies come back as
 * cmdAssign commands registered in onShow (read, delete, attachment taken), and each one updates
 * the local rows and the unread red point. _emailList holds the sorted mail data, while
 * emailItemList holds the matching row components in the same display order. curItem is the
 * selected row and is the target of the reply, delete and take-attachment buttons. initData must
 * run after Awake, because ShowView clones the row templates that Awake looks up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;
using structDefine;

public class UI_Email_Panel : _baseUi
{
    /// <summary>
    /// Data and request callbacks handed in by the caller; every callback is checked for null
    /// before it is invoked.
    /// </summary>
    public struct Emailinfo
    {
        public List<emailInfo> emailList;
        public Action<uint> cb_read;
        public Action<List<uint>> cb_deleteReaded;
        public Action<uint> cb_get;
        public Action<uint> cb_delete;
        public Action<uint> cb_return;
        public Action cb_close;
    }

    public UITexture bg;
    public UITexture titlePic;
    public UITexture TitleLablePic;
    public UITexture bottomPic;

    Emailinfo _data;
    private GameObject closeBtn;
    private GameObject deleteReadedBtn;//删除已读邮件
    private GameObject returnBtn;//回复
    private GameObject deleteBtn;//删除
    private GameObject getBtn;//领取
    private UIGrid gird;
    private UILabel fromLabelUp;
    private UILabel contentLabel;
    private UILabel fromLabelDown;
    private GameObject noSomethingLabel;
    private GameObject FujianContent;

    private GameObject emailItem;
    private List<emailInfo> _emailList = new List<emailInfo>();
    private List<EmailItem> emailItemList = new List<EmailItem>();
    /// <summary>
    /// Placeholder rows that pad the list out to seven slots when there are fewer mails.
    /// </summary>
    private List<GameObject> nullItemList = new List<GameObject>(); 

    private GameObject fujianItem;
    private List<GameObject> fujianItemList = new List<GameObject>();

    private UIScrollView mailListScrollV;
    private UIPanel noMailMask;
    private GameObject nullMailItem;

    EmailItem curItem;

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        cb_finished(this);
    }
    public override void onShow()
    {
        // These handlers stay registered only while the panel is shown; onHide removes the same
        // three and then clears the view.
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_mailIsRead, CB_Read);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_mailDel, CB_MailDel);
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_takeMailItem, CB_GetMailItem);
    }
    public override void onHide()
    {
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_mailIsRead, CB_Read);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_mailDel, CB_MailDel);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_takeMailItem, CB_GetMailItem);
        Clear();
    }
    /// <summary>
    /// Swaps the button sprite and turns off its collider together, so a greyed button cannot be
    /// clicked.
    /// </summary>
    private void SetGetBtnEnable(bool active)
    {
        getBtn.GetComponent<UISprite>().spriteName = active ? "yj_10_lq" : "yj_10_lq2";
        getBtn.GetComponent<BoxCollider>().enabled = active;
    }
    /// <summary>
    /// Reply to a take-attachment request: obj[0] is the mail id and obj[1] the item received.
    /// After showing the gain, the mail is removed from the list, so a claimed mail does not stay
    /// in the box.
    /// </summary>
    private void CB_GetMailItem(object[] obj)
    {
        UInt32 mailId = (UInt32)obj[0];
        itemCount item = (itemCount)obj[1];
        Common.Singleton<UI_ItemPlusMgr>.Instance.NewPlus(item);
        SetGetBtnEnable(false);
        DeleteMailItem(mailId);
    }
    /// <summary>
    /// Removes one mail from both lists, lays the rows out again, and refills the blank slots
    /// after the last row. If mailID is not found, nothing is removed.
    /// </summary>
    private void DeleteMailItem(uint mailID)
    {
        //先删除已经创建的空的邮件
        for (int i = 0; i < nullItemList.Count; i++)
        {
            // Placeholders are rebuilt from scratch below, because the number needed grows by one
            // for each removed mail.
            GameObject.Destroy(nullItemList[i]);
        }
        nullItemList.Clear();

        //找到被删除邮件并删除
        int deleteIndex = 0;
        for (; deleteIndex < emailItemList.Count; deleteIndex++)
        {
            if (emailItemList[deleteIndex].Data.id == mailID)
            {
                GameObject.Destroy(emailItemList[deleteIndex].gameObject);
                emailItemList.RemoveAt(deleteIndex);
                break;
            }
        }
        for (int i = 0; i < _emailList.Count; i++)
        {
            if (_emailList[i].id == mailID)
            {
                _emailList.RemoveAt(i);
                break;
            }
        }

        //添加邮件 排序
        for (int i = 0; i < emailItemList.Count; i++)
        {
            // Rows are stacked 75 units apart from y=199, so once one is removed, later rows move
            // up: the third row (i=2) lands at 49.
            emailItemList[i].transform.localPosition = new Vector3(0, 199 - 75 * i, 0);
        }

        //创建一个空的邮件
        for (int i = emailItemList.Count; i < 7; i++)
        {
            GameObject item = GameObject.Instantiate(nullMailItem) as GameObject;
            item.transform.parent = mailListScrollV.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, 199 - 75 * i, 0);
            item.SetActive(true);
            nullItemList.Add(item);
        }

        // After the last mail goes, the red point is cancelled and the detail pane is reset.
        if (emailItemList.Count <= 0)
        {
            //红点
            cmdAssign.Instance.sendCmd(cmdAssign.CMD.ui_cancelRedPoint, new object[] { new List<E_RedPointType>() { E_RedPointType.UnreadMail } });
            Clear();
        }
        else
        {
            // Selecting the first row shows it in the detail pane and, if it is unread, also sends
            // a read request. It is redrawn only when it differs from curItem, so removing an
            // unselected mail while the first row is selected leaves the pane as it was.
            EmailItemClick(emailItemList[0].gameObject, null);
            curItem = emailItemList[0];

            for (int i = 0; i < _emailList.Count; i++)
            {
                // A mail keeps the red point lit while it is unread or still has an attachment
                // (typeId > 0).
                if (_emailList[i].item.typeId > 0 || _emailList[i].isRead == false)
                {
                    cmdAssign.Instance.sendCmd(cmdAssign.CMD.ui_redPoint, new object[1] { new List<E_RedPointType>() { E_RedPointType.UnreadMail } });
                    break;
                }
            }
        }
        mailListScrollV.ResetPosition();
        SetCanDrag();
    }
    private void CB_MailDel(object[] obj)
    {
        UInt32 mailId = (UInt32)obj[0];
        DeleteMailItem(mailId);
    }
    /// <summary>
    /// Reply to a read request: it marks the row read and redraws it, then cancels the red point
    /// only if no row is unread and none still has an attachment.
    /// </summary>
    private void CB_Read(object[] obj)
    {
        UInt32 mailId = (UInt32)obj[0];
        for (int i = 0; i < emailItemList.Count; i++)
        {
            if (emailItemList[i].Data.id == mailId)
            {
                emailItemList[i].Data.isRead = true;
                emailItemList[i].InitData(emailItemList[i].Data);
            }
        }
        for (int i = 0; i < emailItemList.Count; i++)
        {
            if (emailItemList[i].Data.isRead == false || emailItemList[i].Data.item.typeId > 0)
            {
                return;
            }
        }
        //红点
        cmdAssign.Instance.sendCmd(cmdAssign.CMD.ui_cancelRedPoint, new object[] { new List<E_RedPointType>() { E_RedPointType.UnreadMail } });
    }
    public override void setSortOrder(int sortOrder)
    {
        UIPanel mPanel = base.transform.GetComponent<UIPanel>();
        mPanel.depth = sortOrder;
        mPanel.sortingOrder = sortOrder;
        // Both scroll panels sit one depth above the window and the no-mail mask two above, so the
        // mask covers the list and the attachments.
        mailListScrollV.GetComponent<UIPanel>().depth = mPanel.depth + 1;
        mailListScrollV.GetComponent<UIPanel>().sortingOrder = mPanel.depth;

        base.transform.Find("Content/FujianContent/ScrollView").GetComponent<UIPanel>().depth = mPanel.depth + 1;
        base.transform.Find("Content/FujianContent/ScrollView").GetComponent<UIPanel>().sortingOrder = mPanel.depth;

        noMailMask.depth = mPanel.depth + 2;
        noMailMask.sortingOrder = mPanel.depth;
    }
    
    public override void initData(object data)
    {
        _data = (Emailinfo)data;
        // Sorts the caller's list in place: unread mails come first (false sorts before true), and
        // within each group newer mails come first because y.time is compared with x.time.
        _data.emailList.Sort((x, y) =>
        {
            int tmp = x.isRead.CompareTo(y.isRead);
            if (tmp == 0)
            {
                tmp = y.time.CompareTo(x.time);
            }
            return tmp;
        });
        _emailList.Clear();
        _emailList.AddRange(_data.emailList);
        ShowView();
    }

    void Awake()
    {
        closeBtn = base.transform.Find("Content/CloseBtn").gameObject;
        deleteReadedBtn = base.transform.Find("Content/DeleteReadedBtn").gameObject;
        returnBtn = base.transform.Find("Content/ReturnBtn").gameObject;
        deleteBtn = base.transform.Find("Content/DeleteBtn").gameObject;
        getBtn = base.transform.Find("Content/FujianContent/GetBtn").gameObject;
        gird = base.transform.Find("Content/FujianContent/ScrollView/Grid").GetComponent<UIGrid>();
        fromLabelUp = base.transform.Find("Content/FromLabelUP").GetComponent<UILabel>();
        contentLabel = base.transform.Find("Content/LetterLabel").GetComponent<UILabel>();
        fromLabelDown = base.transform.Find("Content/FromLabelDown").GetComponent<UILabel>();
        noSomethingLabel = base.transform.Find("Content/FujianLabel").gameObject;
        FujianContent = base.transform.Find("Content/FujianContent").gameObject;

        // Hidden template objects that ShowView, DeleteMailItem and ShowEmailItemView clone.
        emailItem = base.transform.Find("Content/MailItem").gameObject;
        mailListScrollV = base.transform.Find("Content/MailScrollView").GetComponent<UIScrollView>();
        fujianItem = base.transform.Find("Content/FujianContent/Item").gameObject;

        noMailMask = base.transform.Find("Content/NoMailMask").GetComponent<UIPanel>();
        nullMailItem = base.transform.Find("Content/NullMailItem").gameObject;

        // Atlas and textures load asynchronously, so these images appear once each load calls
        // back, possibly after the list is already shown.
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas atlas, object p) =>
        {
            closeBtn.GetComponent<UISprite>().atlas = atlas;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/email/yj_13_dk", null, (Texture t, object p) =>
        {
            bg.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangs2", null, (Texture t, object p) =>
        {
            titlePic.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/titles", null, (Texture t, object p) =>
        {
            TitleLablePic.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/kuangx2", null, (Texture t, object p) =>
        {
            bottomPic.mainTexture = t;
        });

        UIEventListener.Get(closeBtn).SetHande(CloseUI);
        UIEventListener.Get(deleteReadedBtn).SetHande(DeleteReadedClick);
        UIEventListener.Get(returnBtn).SetHande(ReturnBtnClick);
        UIEventListener.Get(deleteBtn).SetHande(DeleteBtnClick);
        UIEventListener.Get(getBtn).SetHande(GetBtnClick);

        setFont(base.transform);
    }
    void ShowView()
    {
        int i = 0;
        for (; i < _emailList.Count; i++)
        {
            GameObject item = GameObject.Instantiate(emailItem) as GameObject;
            item.transform.parent = mailListScrollV.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, 199 - 75 * i, 0);
            item.SetActive(true);
            // Recomputes the scroll bounds after each new row is added.
            mailListScrollV.ResetPosition();
            EmailItem emailitem = item.GetComponent<EmailItem>();
            emailitem.InitData(_emailList[i]);
            emailItemList.Add(emailitem);
            UIEventListener.Get(item).SetHande(EmailItemClick);
        }

        // i continues from the mail count, so, for example, 3 mails get 4 placeholders at slots 3
        // to 6.
        for (; i < 7; i++)
        {
            GameObject item = GameObject.Instantiate(nullMailItem) as GameObject;
            item.transform.parent = mailListScrollV.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, 199 - 75 * i, 0);
            item.SetActive(true);
            nullItemList.Add(item);
        }

        if (emailItemList.Count <= 0)
        {
            //无有效邮件
            curItem = null;
            // With no mail the reply and delete buttons are hidden and the mask shows; with mail
            // they are shown again below.
            Clear();
        }
        else
        {
            EmailItemClick(emailItemList[0].gameObject, null);
            curItem = emailItemList[0];

            deleteReadedBtn.SetActive(true);
            returnBtn.SetActive(true);
            deleteBtn.SetActive(true);

            noMailMask.gameObject.SetActive(false);
        }
        SetCanDrag();
    }
    private void SetCanDrag()
    {
        // Dragging is off with fewer than 7 mails, because all of them fit in the seven visible
        // slots.
        mailListScrollV.enabled = _emailList.Count < 7 ? false : true;
    }
    //点击某个邮件
    void EmailItemClick(GameObject go, object[] _params)
    {
        EmailItem emailItem = go.GetComponent<EmailItem>();

        //如果未读 请求已读
        if (emailItem.Data.isRead == false)
        {
            if (_data.cb_read != null)
            {
                _data.cb_read(emailItem.Data.id);
            }
        }
        if (emailItem != curItem)
        {
            for (int i = 0; i < emailItemList.Count; i++)
            {
                // Highlighting matches by mail id rather than by component reference.
                if (emailItemList[i].Data.id == emailItem.Data.id)
                {
                    emailItemList[i].IsClick(true);
                }
                else
                {
                    emailItemList[i].IsClick(false);
                }
            }

            ShowEmailItemView(emailItem);
        }
        curItem = emailItem;
    }

    /// <summary>
    /// Resets the detail pane and destroys every mail row and attachment object; placeholder rows
    /// are left in place.
    /// </summary>
    void Clear()
    {
        //回复 删除按钮 隐藏
        returnBtn.SetActive(false);
        deleteBtn.SetActive(false);
        //附件栏
        FujianContent.SetActive(false);
        //蒙版
        noMailMask.gameObject.SetActive(true);
        //发件人
        fromLabelUp.text = string.Empty;
        //具体邮件内容
        contentLabel.text = string.Empty;
        //底文本
        fromLabelDown.text = string.Empty;
        //没有附件字样
        noSomethingLabel.SetActive(false);

        ClearEmailItem();
        ClearFujianItem();
    }
    void ClearFujianItem()
    {
        for (int i = 0; i < fujianItemList.Count; i++)
        {
            GameObject.Destroy(fujianItemList[i].gameObject);
        }
        fujianItemList.Clear();
    }
    void ClearEmailItem()
    {
        for (int i = 0; i < emailItemList.Count; i++)
        {
            GameObject.Destroy(emailItemList[i].gameObject);
        }
        emailItemList.Clear();
    }
    void ShowEmailItemView(EmailItem emailItem)
    {
        emailInfo _emailInfo = emailItem.Data;
        fromLabelUp.text = _emailInfo.sender;
        // Shows one mail's sender and body. Only one attachment slot is shown, for the mail's
        // single item, and it exists only when typeId > 0.
        contentLabel.text = COM.SliderStr(_emailInfo.context, "9B6051");
        fromLabelDown.text = _emailInfo.sender;

        ClearFujianItem();
        if (_emailInfo.item.typeId > 0)
        {
            noSomethingLabel.SetActive(false);
            FujianContent.SetActive(true);
            GameObject item = GameObject.Instantiate(fujianItem) as GameObject;
            item.SetActive(true);
            item.transform.parent = gird.transform;
            item.transform.localScale = Vector3.one;
            gird.Reposition();

            item.GetComponent<FujianItem>().SetItemPic(_emailInfo.item);
            UIEventListener.Get(item).onPress = itemInfOnPress;

            fujianItemList.Add(item);
            // Re-enables the button that an earlier take-attachment reply disabled.
            SetGetBtnEnable(true);
        }
        else
        {
            noSomethingLabel.SetActive(true);
            FujianContent.SetActive(false);
        }
    }

    //获取附件
    void GetBtnClick(GameObject go, object[] _params)
    {
        if (_data.cb_get != null)
        {
            // Only sends a request when the selected mail has an attachment; the result returns as
            // fc_takeMailItem.
            if (curItem != null && curItem.Data.item.typeId > 0)
            {
                _data.cb_get(curItem.Data.id);
            }
        }
    }
    //刷新邮件状态
    void RefreshEmailItem(EmailItem item)
    {
        item.InitData(item.Data);
        ShowEmailItemView(item);
    }
    //删除邮件
    void DeleteBtnClick(GameObject go, object[] _params)
    {
        // A mail with an unclaimed attachment cannot be deleted; otherwise the delete request goes
        // out and the row is removed only when fc_mailDel comes back.
        if (curItem.Data.item.typeId > 0)
        {
            UI_MsgBox.Instance.NewBox("您有附件无法删除!!!", x =>
            {
                x.Close();
            });
        }
        else
        {
            if (_data.cb_delete != null)
            {
                _data.cb_delete(curItem.Data.id);
            }
        }
    }
    //回复邮件
    void ReturnBtnClick(GameObject go, object[] _params)
    {
        UInt32 personId = 0;
        // Looks up the sender's name in the friend list; if several match, the last one wins, and
        // 0 means no friend matched. The callback receives the friend's id, not the mail id.
        foreach (var friend in GameData.Instance._roleInfo.dFriend)
        {
            if (friend.Value.name == curItem.Data.sender)
            {
                personId = friend.Key;
            }
        }
        if (personId > 0)
        {
            if (_data.cb_return != null)
            {
                _data.cb_return(personId);
            }
        }
        else
        {
            UI_MsgBox.Instance.NewBox("你们不是好友 不能发邮件");
        }
    }
    //删除已读邮件
    void DeleteReadedClick(GameObject go, object[] _params)
    {
        List<uint> readedList = new List<uint>();
        // Collects read mails without attachments, walking backward, so the ids come in reverse
        // display order. No rows are removed here.
        for (int i = emailItemList.Count - 1; i >= 0; i--)
        {
            if (emailItemList[i].Data.isRead == true && emailItemList[i].Data.item.typeId <= 0)
            {
                readedList.Add(emailItemList[i].Data.id);
            }
        }
        if (readedList.Count > 0)
        {
            if (_data.cb_deleteReaded != null)
            {
                _data.cb_deleteReaded(readedList);
            }
        }

    }
    //关闭页面
    void CloseUI(GameObject go, object[] _params)
    {
        if (_data.cb_close != null)
        {
            _data.cb_close();
        }
    }

    void itemInfOnPress(GameObject go, bool flag)
    {
        // The item type id is read from the attachment's texture name, so that name must be
        // numeric or UInt16.Parse throws.
        UInt16 typeid = UInt16.Parse(go.transform.Find("ItemPic").GetComponent<UITexture>().mainTexture.name);
        if (flag == true)
        {
            // Pressing shows the item tip offset up and to the left of the icon; releasing closes
            // it.
            Common.Singleton<uiMgr>.Instance.showUi<UI_SmallPopInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPOPINFO, (_baseUi ui) =>
            {
                UI_SmallPopInfo_Panel.SmallPopInfoStruct temp = new UI_SmallPopInfo_Panel.SmallPopInfoStruct();
                temp.typeId = typeid;
                ui.initData(temp);
                Vector3 tempP = go.transform.position;
                ui.transform.position = new Vector3(tempP.x - 0.5f, tempP.y + 0.27f, tempP.z);
            });
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPOPINFO);
        }

    }
}
