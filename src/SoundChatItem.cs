/*
 * Shows one voice message: the avatar, bubble side, channel badge and name, plus a sound button
 * that plays the stored samples. Awake caches the child objects and hooks up the avatar and sound
 * clicks. Init stores the ChatInfo those handlers read, so it must run before either is clicked.
 * Playback goes through MicroPhoneMgr, which plays nothing while recording or before any clip
 * exists.
 */
using System;
using UnityEngine;
using Common;
public class SoundChatItem : MonoBehaviour
{
    private UITexture head;
    private UISprite chatBgPic;
    private UISprite type;
    private UILabel nameLabel;
    private GameObject sound;
    public Action<uint> HeadClickFunc;

    ChatInfo _ci;
    void Awake()
    {
        head = transform.Find("Head").GetComponent<UITexture>();
        chatBgPic = transform.Find("ChatBg").GetComponent<UISprite>();
        type = transform.Find("Type").GetComponent<UISprite>();
        nameLabel = transform.Find("Name").GetComponent<UILabel>();
        sound = transform.Find("Sound").gameObject;
        UIEventListener.Get(head.gameObject).SetHande(HeadOnClick);
        UIEventListener.Get(sound).SetHande(PlaySound);
    }

    void PlaySound(GameObject go, object[] _params)
    {
        // The samples are written into the shared recording clip at half amplitude and played from
        // the start.
        MicroPhoneMgr.Instance.PlayRecord(_ci.Samples);
    }

    void HeadOnClick(GameObject go, params object[] param)
    {
        if (HeadClickFunc != null)
        {
            // Own messages never raise HeadClickFunc.
            if (!_ci.isself)
            {
                HeadClickFunc(_ci.playerId);
            }
        }
    }

    public void Init(ChatInfo ci)
    {
        _ci = ci;
        nameLabel.trueTypeFont = GameData.Instance._font2;
        // A senderID of 0 keeps the prefab's avatar; otherwise the texture is set when the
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
        }
        else
        {
            // Other players' avatars are mirrored horizontally.
            head.transform.localScale = new Vector3(-1f, 1f, 1f);
            chatBgPic.spriteName = "lt_22_ltkl";
        }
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
        // The local player's own messages show a fixed label instead of the sender name.
        string senderName = ci.playerId == GameData.Instance._roleInfo.playerid ? "我" : ci.sender;
        nameLabel.text = "[" + senderName + "]";
    }
}
