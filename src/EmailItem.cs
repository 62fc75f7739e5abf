/*
 * Shows one row of a mail list: the mail's sender, time, read state and attachment marker, with a
 * background that changes when selected. InitData copies the mail's fields into the row's own
 * emailInfo, which Data exposes.
 */
using UnityEngine;

public class EmailItem : MonoBehaviour
{
    [SerializeField]
    private UISprite bg;
    [SerializeField]
    private UISprite newPic;
    [SerializeField]
    private UISprite mailPic;
    [SerializeField]
    private UISprite fujianPic;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UILabel timeLabel;

    private structDefine.emailInfo data = new structDefine.emailInfo();

    void Awake()
    {
        // Applies the game's shared font to every UILabel below this object.
        setFont(transform);
    }

    void setFont(Transform t)
    {
        setLabelFont(t, Common.Singleton<GameData>.Instance._font2);
    }

    void setLabelFont(Transform t, Font font)
    {
        // Walks the children depth first. The transform passed in is not checked itself.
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
    public void InitData(structDefine.emailInfo mailItemInfo)
    {
        data.id = mailItemInfo.id;
        data.isRead = mailItemInfo.isRead;
        data.item = mailItemInfo.item;
        data.time = mailItemInfo.time;
        data.sender = mailItemInfo.sender;
        data.context = mailItemInfo.context;
        RefreshView();
    }

    /// <summary>
    /// 刷新view
    /// </summary>
    private void RefreshView()
    {
        // Unread mail shows the new marker and the unread envelope sprite. The attachment marker
        // appears only when the item type id is above 0.
        newPic.gameObject.SetActive(!data.isRead);
        mailPic.spriteName = data.isRead ? "yj_01_yj" : "yj_02_yj";
        mailPic.MakePixelPerfect();
        timeLabel.text = Common.COM.ConverTimeToString(data.time);
        fujianPic.gameObject.SetActive(data.item.typeId > 0);
        nameLabel.text = data.sender;
    }

    public void IsClick(bool click)
    {
        bg.spriteName = click ? "yj_04_yjd" : "yj_05_yjd";
    }
    public structDefine.emailInfo Data
    {
        get { return data; }
    }
}
