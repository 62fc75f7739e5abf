/*
 * Fills one compact chat line: a channel badge, an optional coloured name, and the message text
 * with animated face icons. Awake caches the child widgets, sets the shared font and builds the
 * per-channel text colours. Init then picks either a layout with no sender or a named one.
 * ShowChatExpress parses the message and places a ChatFace-driven copy of the face template for
 * each face id found in faceDic.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
public class SmallChatItem : MonoBehaviour
{
    private UISprite type;
    private UILabel namelabel;
    private UILabel chatLabel;
    private Transform faceContent;
    int picIndex = 1;
    Dictionary<int, List<Texture>> faceDic;
    GameObject faceItem;
    /// <summary>
    /// Together with picIndex, it staggers the starting frame of consecutive identical faces.
    /// </summary>
    int curFaceId = 0;

    /// <summary>
    /// Text colour per channel, filled once in Awake.
    /// </summary>
    Dictionary<ChatType, Color> chatColorDic = new Dictionary<ChatType, Color>();

    void Awake()
    {
        type = transform.Find("Type").GetComponent<UISprite>();
        namelabel = transform.Find("NameLabel").GetComponent<UILabel>();
        chatLabel = transform.Find("ChatLabel").GetComponent<UILabel>();
        faceContent = transform.Find("FaceContent");
        chatColorDic.Add(ChatType.World, new Color(217f / 255f, 194f / 255f, 191f / 255f));
        chatColorDic.Add(ChatType.Guild, new Color(118f / 255f, 208f / 255f, 108f / 255f));
        chatColorDic.Add(ChatType.Private, new Color(248f / 255f, 158f / 255f, 251f / 255f));
        chatColorDic.Add(ChatType.Team, new Color(173f / 255f, 195f / 255f, 232f / 255f));
        chatColorDic.Add(ChatType.System, new Color(1f, 252f / 255f, 0f));
        // The labels' font comes from GameData; Init's _font argument is passed only to the
        // parser.
        namelabel.trueTypeFont = GameData.Instance._font2;
        chatLabel.trueTypeFont = GameData.Instance._font2;
    }

    public void Init(ChatInfo ci, Dictionary<int, List<Texture>> _faceDic, GameObject _faceItem, Font _font)
    {
        faceDic = _faceDic;
        faceItem = _faceItem;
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
        // A senderID of 0 gets no name and no colour override, and faceContent stays where the
        // prefab put it.
        if (ci.senderID == 0)
        {
            // Parameter order differs from BigChatItem: here 400 is the line width, 48 the icon
            // width, 24 the font size, 20 the x offset and 5 the y offset.
            ShowChatExpress(_font, faceContent, chatLabel, COM.SliderStr(ci.content, "fffc00"), 400, 48, 24, 20, 5, 0.8f, "     ");
        }
        else
        {
            string senderName = ci.playerId == GameData.Instance._roleInfo.playerid ? "我" : ci.sender;
            // NGUI colour markup wraps the name, and the local player's own messages get a fixed
            // label instead of the sender name.
            namelabel.text = "[fffc00]【" + senderName + "】[-]";
            ShowChatExpress(_font, faceContent, chatLabel, ci.content, 350, 48, 24, 20, 5, 0.8f, "     ");
            // Throws KeyNotFoundException for any channel outside the five added in Awake.
            chatLabel.color = chatColorDic[ci.type];
            // Shifts the face container right by the name label's width, so face offsets count
            // from the end of the name.
            faceContent.localPosition = namelabel.transform.localPosition + new Vector3(namelabel.width, 0, 0);
        }
    }

    void ShowChatExpress(Font _font,Transform ExpressContent, UILabel uiLabel, string Str, int _lineWidth = 4000, int _iconWidth = 60, int _fontSize = 18, int iconOffSetX = 30, int iconOffSetY = 12, float scale = 1f, string _space = "     ")
    {
        ICON_POS icon_Pos = ChatString.parseStringToFinish(_font, Str, _lineWidth, _iconWidth, _fontSize, _space);
        uiLabel.text = icon_Pos.labelStr;
        for (int i = 0; i < icon_Pos.lsIconPos.Count; i++)
        {
            List<Texture> faceList;
            faceDic.TryGetValue((int)icon_Pos.lsIconPos[i].id, out faceList);
            if (faceList != null)
            {
                GameObject express = GameObject.Instantiate(faceItem) as GameObject;
                express.transform.parent = ExpressContent;
                express.transform.localPosition = new Vector3(icon_Pos.lsIconPos[i].offset + iconOffSetX, -icon_Pos.lsIconPos[i].line * 32 - iconOffSetY, 0);
                express.transform.localScale = Vector3.one * scale;
                express.SetActive(true);
                express.GetComponent<UITexture>().depth = 4;
                ChatFace cface = express.AddComponent<ChatFace>();
                // A repeat of the previous face id advances picIndex; any other id resets it to 0.
                cface.SetPic((int)icon_Pos.lsIconPos[i].id, faceList, ((int)icon_Pos.lsIconPos[i].id == curFaceId) ? PicIndex() : picIndex=0);
                curFaceId = (int)icon_Pos.lsIconPos[i].id;
            }
        }
    }

    /// <summary>
    /// Cycles picIndex through 0, 1, 2 and wraps.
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
