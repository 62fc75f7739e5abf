/*
 * Fills one large chat bubble from a ChatInfo: Awake caches the child widgets by name, and Init
 * sets the avatar, bubble side, channel badge, name and text, then hands the message to
 * ShowChatExpress. The message is parsed into label text plus a list of face positions. For each
 * face id found in faceDic, a copy of the face template is placed over the label and animated by a
 * ChatFace. Init must run before any avatar click, because HeadOnClick reads the stored ChatInfo.
 */
using System;
using UnityEngine;
using Common;
using System.Collections.Generic;
public class BigChatItem : MonoBehaviour
{
    private UITexture head;
    private UISprite chatBgPic;
    private Transform expressContent;
    private UISprite type;
    private UILabel nameLabel;
    private UILabel chatLabel;
    /// <summary>
    /// Frame counter advanced by PicIndex; with curFaceId it staggers the starting frame of
    /// consecutive identical faces.
    /// </summary>
    int picIndex = 1;
    public Action<uint> HeadClickFunc;
    Dictionary<int, List<Texture>> faceDic;
    GameObject faceItem;
    ChatInfo _ci;
    int curFaceId = 0;
    void Awake()
    {
        head = transform.Find("Head").GetComponent<UITexture>();
        chatBgPic = transform.Find("ChatBg").GetComponent<UISprite>();
        expressContent = transform.Find("ExpressContent");
        type = transform.Find("Type").GetComponent<UISprite>();
        nameLabel = transform.Find("Name").GetComponent<UILabel>();
        chatLabel = transform.Find("ChatLabel").GetComponent<UILabel>();
        // Avatar clicks are routed to HeadOnClick.
        UIEventListener.Get(head.gameObject).SetHande(HeadOnClick);
    }

    void HeadOnClick(GameObject go, params object[] param)
    {
        if (HeadClickFunc != null)
        {
            // Own messages never raise HeadClickFunc; other players' messages pass the sender's
            // playerId.
            if (!_ci.isself)
            {
                HeadClickFunc(_ci.playerId);
            }
        }
    }

    public void Init(ChatInfo ci, Dictionary<int, List<Texture>> _faceDic, GameObject _faceItem, Font _font)
    {
        _ci = ci;
        faceDic = _faceDic;
        faceItem = _faceItem;
        nameLabel.trueTypeFont = _font;
        chatLabel.trueTypeFont = _font;
        // A senderID of 0 skips the avatar load; otherwise the texture is assigned whenever the
        // asynchronous load completes.
        if (ci.senderID != 0)
        {
            Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + ci.senderID, null, (t, obj) =>
            {
                head.mainTexture = t;
            });
        }
        if (ci.isself)
        {
            chatBgPic.spriteName = "lt_21_ltka";
            chatLabel.color = new Color(1f, 1f, 1f);
        }
        else
        {
            // Other players' avatars are mirrored on the x axis.
            head.transform.localScale = new Vector3(-1f, 1f, 1f);
            chatLabel.color = new Color(136f / 255f, 111f / 255f, 83f / 255f);
            chatBgPic.spriteName = "lt_22_ltkl";
        }
        // Channels not listed here keep whatever badge sprite the prefab already had.
        switch (ci.type)
        {
            case ChatType.World:
                type.spriteName = "lt_14_ltb";
                break;
            case ChatType.Guild:
                type.spriteName = "lt_10_ltb";
                break;
            case ChatType.Private:
                type.spriteName = "lt_11_ltb";
                break;
            case ChatType.System:
                type.spriteName = "lt_12_ltb";
                break;
            case ChatType.Team:
                type.spriteName = "lt_13_ltb";
                break;
        }
        // The local player's own messages show a fixed label in place of the sender name.
        string senderName = ci.playerId == GameData.Instance._roleInfo.playerid ? "我" : ci.sender;
        nameLabel.text = "[" + senderName + "]";
        ShowChatExpress(_font, expressContent, chatLabel, ci.content);
    }
    void ShowChatExpress(Font _font,Transform ExpressCpntent, UILabel uiLabel, string Str, int iconOffSetX = 40, int _lineWidth = 300, int _iconWidth = 60, int _fontSize = 20, int iconOffSetY = 5, float scale = 1f, string _space = "   ")
    {
        // Returns the label text and, for each face, its id, line and horizontal offset within
        // that line.
        ICON_POS icon_Pos = ChatString.parseStringToFinish(_font, Str, _lineWidth, _iconWidth, _fontSize, _space);
        uiLabel.text = icon_Pos.labelStr;
        for (int i = 0; i < icon_Pos.lsIconPos.Count; i++)
        {
            List<Texture> faceList;
            // Face ids missing from faceDic get no icon.
            faceDic.TryGetValue((int)icon_Pos.lsIconPos[i].id, out faceList);
            if (faceList != null)
            {
                GameObject express = GameObject.Instantiate(faceItem) as GameObject;
                express.SetActive(true);
                express.GetComponent<BoxCollider>().enabled = false;
                express.transform.parent = ExpressCpntent;
                express.transform.localPosition = new Vector3(icon_Pos.lsIconPos[i].offset + iconOffSetX, -icon_Pos.lsIconPos[i].line * 32 - iconOffSetY, 0);
                express.transform.localScale = Vector3.one * scale;
                express.GetComponent<UITexture>().depth = 5;
                ChatFace cface = express.AddComponent<ChatFace>();
                // A face whose id matches the previous face advances the shared frame, and any
                // other id resets it to 0; three identical faces after a different one start on
                // frames 0, 1 and 2.
                cface.SetPic((int)icon_Pos.lsIconPos[i].id, faceList, ((int)icon_Pos.lsIconPos[i].id == curFaceId) ? PicIndex() : picIndex=0);
                curFaceId = (int)icon_Pos.lsIconPos[i].id;
            }
        }
    }

    /// <summary>
    /// Steps picIndex through 0, 1, 2 and wraps back to 0.
    /// </summary>
    int PicIndex()
    {
        picIndex++;
        if (picIndex > 2)
        {
            picIndex = 0;
        }
        return picIndex;
    }
}
