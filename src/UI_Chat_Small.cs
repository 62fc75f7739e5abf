/*
 * Runs the compact chat strip. While shown, it listens to chatCmd and turns incoming text lines
 * into SmallChatItem instances under one panel. It drops voice lines and any World, Team or Guild
 * line whose channel the player has muted with the toggle buttons. Face textures are loaded up
 * front in initRes and handed to each item, and new items are positioned a few frames after
 * creation, with older ones pushed up by the new item's height.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;


public class UI_Chat_Small : _baseUi
{
	public struct ChatData
	{
		public System.Action cb_smallBgClick;
	}

	public GameObject faceItem;   //表情预设
	public Transform SmallChatItem;   //聊天预设
	public UIPanel SmallChatBrand;	//聊天包裹
    /// <summary>
    /// Muted flags toggled by SmallChatTypeClick; Private and System lines have no flag and always
    /// show.
    /// </summary>
    private bool closeWorld = false;
    private bool closeTeam = false;
    private bool closeGuild = false;
	private const int limitCount = 15;	//聊天记录最大条数
	Font font;

    private ChatData data;
    private Dictionary<int, List<Texture>> faceIdTexDic = new Dictionary<int, List<Texture>>();	//表情ID与图片
    /// <summary>
    /// Shown items, oldest first, filled by TotalSmallHeight.
    /// </summary>
    List<GameObject> smallChatItemList = new List<GameObject>();

	void Awake()
	{
		UIEventListener.Get(transform.Find("Content/Bg")).SetHande(BgClickHandler);
		UIEventListener.Get(transform.Find("Content/World")).SetHande(SmallChatTypeClick);
		UIEventListener.Get(transform.Find("Content/Team")).SetHande(SmallChatTypeClick);
		UIEventListener.Get(transform.Find("Content/Guild")).SetHande(SmallChatTypeClick);

		//背景
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/chat/lt_19_ltti", null, delegate(Texture t, object p)
		{
			transform.Find("Content/Bg").GetComponent<UITexture>().mainTexture = t;
		});
	}

	//初始化表情
	public override void initRes(System.Action<UnityEngine.Object> cb_finished)
    {
        font = GameData.Instance._font2;
		int iStartId = 101;   //表情开始ID
		//读取表情图片
		int child = 1;
		for (int i = 0; i < 20; i++)
		{
			for (int j = 1; j <= 3; j++)
			{
				resLoad.Instance.loadResAsync<Texture>("Icon/expression/" + (iStartId * 10 + j), iStartId, delegate(Texture t, object _faceId)
				{
					int faceid = (int)_faceId;
					if (faceIdTexDic.ContainsKey(faceid))
					{
						faceIdTexDic[faceid].Add(t);
					}
					else
					{
						List<Texture> listT = new List<Texture>();
						listT.Add(t);
						faceIdTexDic[faceid] = listT;
					}

					if (child >= 60)	//加载所有图片初始化界面
					{
						cb_finished(this);
					}
					child++;
				});
			}
			iStartId++;
		}
    }

    /// <summary>
    /// Listens only while shown; onHide unsubscribes and destroys all items.
    /// </summary>
    public override void onShow()
    {
        Common.Singleton<chatCmd>.Instance.Listen_small(cbChatInfo);
    }

    public override void onHide()
    {
        Common.Singleton<chatCmd>.Instance.clearListen_small();
        Clear();
    }

	void Clear()
	{
		for (int i = 0; i < smallChatItemList.Count; i++)
		{
			Destroy(smallChatItemList[i].gameObject);
		}

		smallChatItemList.Clear();
	}

	public override void setSortOrder(int sortOrder)
    {
        transform.GetComponent<UIPanel>().depth = sortOrder;
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
        SmallChatBrand.depth = sortOrder + 1;
        SmallChatBrand.sortingOrder = sortOrder;
    }

    public override void initData(object _data)
    {
        data = (ChatData)_data;
    }


	/// <summary>
	/// The sprite is chosen from the old flag before flipping it: muting World sets lt_15_jb1, and
	/// unmuting restores lt_15_jb.
	/// </summary>
	void SmallChatTypeClick(GameObject go, params object[] _params)
	{
		switch (go.name)
		{
			case "World":
				transform.Find("Content/World").GetComponent<UISprite>().spriteName = closeWorld ? "lt_15_jb" : "lt_15_jb1";
				closeWorld = !closeWorld;
				break;
			case "Team":
				transform.Find("Content/Team").GetComponent<UISprite>().spriteName = closeTeam ? "lt_16_jb" : "lt_16_jb1";
				closeTeam = !closeTeam;
				break;
			case "Guild":
				transform.Find("Content/Guild").GetComponent<UISprite>().spriteName = closeGuild ? "lt_17_jb" : "lt_17_jb1";
				closeGuild = !closeGuild;
				break;
		}
	}

    void BgClickHandler(GameObject go, params object[] _params)
    {
        if (null != data.cb_smallBgClick)
            data.cb_smallBgClick();
    }


    /// <summary>
    /// Uses the same cmd layout as the large window; [1] is text unless [6] marks a voice line, which
    /// has no item here and is left to the large window.
    /// </summary>
    void cbChatInfo(object[] cmd)
    {
        if ((bool)cmd[6])
            return;
        ChatInfo ci;
        ci = new ChatInfo();
        ci.sendTime = Time.time;
        ci.type = (ChatType)cmd[0];
        ci.content = (string)cmd[1];
        ci.sender = (string)cmd[2];
        ci.senderID = Convert.ToUInt16(cmd[3]);
        ci.isself = (bool)cmd[4];
        ci.playerId = Convert.ToUInt32(cmd[5]);
        SetChatInfo(ci);
    }

    void SetChatInfo(ChatInfo ci)
    {
		if ((ci.type == ChatType.World && closeWorld) || (ci.type == ChatType.Team && closeTeam) || (ci.type == ChatType.Guild && closeGuild))
		{
			return;
		}

        GameObject chatGameObject = (GameObject)Instantiate(SmallChatItem.gameObject);
        chatGameObject.transform.parent = SmallChatBrand.transform;
		chatGameObject.transform.localScale = Vector3.one;
        chatGameObject.SetActive(true);

        SmallChatItem s = chatGameObject.GetComponent<SmallChatItem>();
        s.Init(ci, faceIdTexDic, faceItem, font);
        StartCoroutine(SetSmallChatItemPosition(chatGameObject));
    }


    IEnumerator SetSmallChatItemPosition(GameObject chatItem)
    {
		yield return null;
		yield return null;
		yield return null;

		chatItem.transform.localPosition = new Vector3(-227, TotalSmallHeight(chatItem), 0);
    }

	//smallitem最大高度
	float TotalSmallHeight(GameObject smallChatItem)
	{
		float width = 0;

		if (smallChatItemList.Count == 0)
		{
			width = -74;
			int h = smallChatItem.GetComponent<UIWidget>().height;
			width += h;	//小框默认高

			smallChatItemList.Add(smallChatItem);
			return width;
		}

		if (smallChatItemList.Count > limitCount)	//大于聊天记录最大条数
		{
			GameObject del = smallChatItemList[0];
			smallChatItemList.RemoveAt(0);
			Destroy(del);
		}

		float raiseHeight = smallChatItem.transform.GetComponent<UIWidget>().height;
		//所有聊天坐标上升
		for (int i = 0; i < smallChatItemList.Count; i++)
		{
			smallChatItemList[i].transform.localPosition += new Vector3(0, raiseHeight, 0);

		}

		GameObject Lastgo = smallChatItemList[smallChatItemList.Count - 1];
		int h1 = Lastgo.transform.GetComponent<UIWidget>().height;
		width = Lastgo.transform.localPosition.y - h1;
		smallChatItemList.Add(smallChatItem);
		return width;
	}
}
