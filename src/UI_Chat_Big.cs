/*
 * Runs the full-size chat window: five channel panels (world, team, guild, private, system), each
 * with its own scroll view, plus an input bar with a face picker and push-to-talk voice. Outgoing
 * text and voice leave through the ChatData callbacks handed to initData. Incoming lines arrive
 * from chatCmd through cbChatInfo, become ChatInfo records and are instantiated from one of four
 * prefabs into the matching channel panel. Each new item is positioned a few frames later by
 * stacking it below the previous one and trimming the oldest. The player's own echoed messages are
 * remembered per channel so Send can enforce rate limits and block repeats.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

public class UI_Chat_Big : _baseUi
{
	public UITexture bigBg;

	public Transform Btn_Back;		//返回小聊天框

	public UIInput ChatInput;		//聊天输入框

	public Transform WorldChatBrand;	//世界聊天包裹
	public Transform TeamChatBrand;		//组队聊天包裹
	public Transform GuildChatBrand;	//帮会聊天包裹
	public Transform PrivateChatBrand;	//私聊包裹
	public Transform SystemChatBrand;	//系统聊天包裹
	public Transform BigChatItem;   	//ChatBrand预设
	public Transform MyChatItem; 		//MyChatBrand预设
	public Transform SystemChatItem;   	//SystemChatBrand预设
	public Transform SoundChatItem;   	//SoundChatItem预设

	public UILabel ChannelLabel; 	//频道名字


	public UIScrollView worldScrollView;
	public UIScrollBar worldScrollBar;
	public UIScrollView teamScrollView;
	public UIScrollBar teamScrollBar;
	public UIScrollView guildScrollView;
	public UIScrollBar guildScrollBar;
	public UIScrollView privateScrollView;
	public UIScrollBar privateScrollBar;
	public UIScrollView systemScrollView;
	public UIScrollBar systemScrollBar;
	//------------------FACE---------
	private Font font;
	public UIPanel faceBrand;		//表情兄弟们
	public GameObject faceItem;		//表情预设
	public GameObject bottom;

    //------------------MicroPhone---------
    public GameObject microPhone;
    /// <summary>
    /// True only while the microphone button is held; Update adds frame time to micPressTime while
    /// it is set, and each new press resets that total to 0.
    /// </summary>
    private bool bMicPress = false;
    private float micPressTime = 0;

	/// <summary>
	/// Callbacks supplied through initData. Text send and voice send both receive the channel as a
	/// byte plus a private target id (0 outside private chat). cb_headClick is handed to every
	/// non-system item, and cb_CloseBigChat is called by the back button.
	/// </summary>
	public struct ChatData
	{
		public System.Action<byte, string, uint> cb_sendChat;
        public System.Action<byte, float[], uint> cb_sendSoundChat;
		public System.Action<uint> cb_headClick;	//外显
        public System.Action cb_CloseBigChat;
	}
	ChatData info;

	/// <summary>
	/// Checked before each add, so a channel holds at most 16 items: at 16 the oldest is removed,
	/// then the new one is added.
	/// </summary>
	private const int limitCount = 15;	//聊天item最多值
	/// <summary>
	/// Local y of the first item placed in an empty channel; later items stack downward from it.
	/// </summary>
	private float iniY = 252;			//初始坐标

	/// <summary>
	/// Items per channel in display order, oldest first; filled by TotalBigHeight and emptied by
	/// Clear.
	/// </summary>
	private Dictionary<ChatType, List<GameObject>> bigChatItemDic = new Dictionary<ChatType, List<GameObject>>();	//大聊天框list

	/// <summary>
	/// Minimum seconds between own messages per channel, read by CanChat; System has no entry.
	/// </summary>
	private Dictionary<ChatType, int> limitTimeDic = new Dictionary<ChatType, int>();  //每个频道时间间隔
	/// <summary>
	/// Last own message echoed back per channel; CanChat reads its sendTime and ChatSame reads its
	/// content.
	/// </summary>
	private Dictionary<ChatType, ChatInfo> curMyChatInfoDic = new Dictionary<ChatType, ChatInfo>();  		//每个频道上次聊天
	/// <summary>
	/// Panel that each channel's items are parented under; SetChatInfo drops messages whose type
	/// has no entry.
	/// </summary>
	private Dictionary<ChatType, Transform> chatParentDic = new Dictionary<ChatType, Transform>();  //父控件
	private ChatType ChatTypeNow = ChatType.World;
	/// <summary>
	/// Player id passed with sends; set by PrivatrChat and zeroed before any non-private send.
	/// </summary>
	private uint privateTarget = 0;

	void Awake()
	{
		//按钮注册
		UIEventListener.Get(Btn_Back).SetHande(CloseBigChat);
		UIEventListener.Get(transform.Find("Content/MsgTypes/Btn_World")).SetHande(SetChatType);
		UIEventListener.Get(transform.Find("Content/MsgTypes/Btn_Team")).SetHande(SetChatType);
		UIEventListener.Get(transform.Find("Content/MsgTypes/Btn_Guild")).SetHande(SetChatType);
		UIEventListener.Get(transform.Find("Content/MsgTypes/Btn_Private")).SetHande(SetChatType);
		UIEventListener.Get(transform.Find("Content/MsgTypes/Btn_System")).SetHande(SetChatType);
		UIEventListener.Get(transform.Find("Content/Bottom/Face")).SetHande(ShowFacePanel);
		UIEventListener.Get(transform.Find("Content/Bottom/Btn_Send")).SetHande(Send);
		// Clicking the window itself closes the face panel if it is open.
		UIEventListener.Get(this.gameObject).SetHande(MaskCLick);
		UIEventListener.Get(microPhone).onPress = MicroPhonePress;



		//聊天频道限制时间
		limitTimeDic.Add(ChatType.World, 1);
		limitTimeDic.Add(ChatType.Guild, 10);
		limitTimeDic.Add(ChatType.Team, 5);
		limitTimeDic.Add(ChatType.Private, 0);

		//每个频道上次发送内容
		curMyChatInfoDic.Add(ChatType.World, new ChatInfo());
		curMyChatInfoDic.Add(ChatType.Guild, new ChatInfo());
		curMyChatInfoDic.Add(ChatType.Team, new ChatInfo());
		curMyChatInfoDic.Add(ChatType.Private, new ChatInfo());

		//包裹对应
		chatParentDic.Add(ChatType.World, WorldChatBrand);
		chatParentDic.Add(ChatType.Team, TeamChatBrand);
		chatParentDic.Add(ChatType.Guild, GuildChatBrand);
		chatParentDic.Add(ChatType.Private, PrivateChatBrand);
		chatParentDic.Add(ChatType.System, SystemChatBrand);

		//初始化聊天
		SetChatType(transform.Find("Content/MsgTypes/Btn_World").gameObject);

		//背景图
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/chat/lt_23_ltkd", null, delegate(Texture t, object p)
		{
			bigBg.mainTexture = t;
		});
		//背景
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/chat/lt_32_ltd", null, delegate(Texture t, object p)
		{
			transform.Find("Content/Bottom").GetComponent<UITexture>().mainTexture = t;
		});
		//表情背景
		resLoad.Instance.loadResAsync<Texture>("BigBg/ui/chat/bqk", null, delegate(Texture t, object p)
		{
			faceBrand.transform.Find("FaceBg").GetComponent<UITexture>().mainTexture = t;
		});

		// This font is applied to the labels here and passed to every chat item and face-related
		// label.
		font = GameData.Instance._font2;
		ChannelLabel.trueTypeFont = font;
		transform.Find("Content/Bottom/Input/InputLab").GetComponent<UILabel>().trueTypeFont = font;
	}

    /// <summary>
    /// Push-to-talk: pressing starts recording, and releasing stops it and sends MicroPhoneMgr's
    /// samples on the current channel, with the private target cleared unless the channel is
    /// Private.
    /// </summary>
    void MicroPhonePress(GameObject go, bool state)
    {
        if (state)
        {
            bMicPress = true;
            micPressTime = 0;
            MicroPhoneMgr.Instance.Record();
        }
        else
        {
            bMicPress = false;
            MicroPhoneMgr.Instance.StopRecord();

            if (ChatTypeNow != ChatType.Private)
                privateTarget = 0;
            if (null != info.cb_sendSoundChat)
                info.cb_sendSoundChat((byte)ChatTypeNow, MicroPhoneMgr.Instance.getSamples, privateTarget);
        }
    }

    void Update()
    {
        if (bMicPress)
            micPressTime += Time.deltaTime;
    }

	/// <summary>
	/// Maps the clicked button's name to a channel and label; an unrecognized name leaves the
	/// channel unchanged but still refreshes the input bar and panel visibility below.
	/// </summary>
	void SetChatType(GameObject go, params object[] _params)
	{
		switch (go.name)
		{
			case "Btn_World":
				ChatTypeNow = ChatType.World;
				ChannelLabel.text = "世  界";
				break;
			case "Btn_Team":
				ChatTypeNow = ChatType.Team;
				ChannelLabel.text = "队  伍";
				break;
			case "Btn_Guild":
				ChatTypeNow = ChatType.Guild;
				ChannelLabel.text = "帮  会";
				break;
			case "Btn_Private":
				ChatTypeNow = ChatType.Private;
				ChannelLabel.text = "私  聊";
				break;
			case "Btn_System":
				ChatTypeNow = ChatType.System;
				ChannelLabel.text = "系  统";
				break;
		}
		//私聊、系统 不能发送
		if (ChatTypeNow == ChatType.Private || ChatTypeNow == ChatType.System)
		{
			bottom.SetActive(false);
		}
		else
		{
			bottom.SetActive(true);
		}
		
		// Channels are switched by panel alpha rather than deactivation, so hidden channels keep
		// receiving and laying out items.
		foreach(var node in chatParentDic)
		{
			if (node.Key == ChatTypeNow)
			{
				node.Value.GetComponent<UIPanel>().alpha = 1;
			}
			else
			{
				node.Value.GetComponent<UIPanel>().alpha = 0;
			}
		}
	}

	#region  界面回调
	/// <summary>
	/// The window counts as ready only after the face textures finish loading, since LoadFace is
	/// what calls cb_finished.
	/// </summary>
	public override void initRes(System.Action<UnityEngine.Object> cb_finished)
	{
		LoadFace(cb_finished);
	}

	public override void onShow()
	{
	}

	/// <summary>
	/// Stops listening for chat and destroys all items, so reopening starts with empty channels.
	/// </summary>
	public override void onHide()
	{
		Common.Singleton<chatCmd>.Instance.clearListen_big();
		Clear();
	}

	void Clear()
	{
		foreach (var node in bigChatItemDic)
		{
			for (int i = 0; i < node.Value.Count; i++)
			{
				Destroy(node.Value[i].gameObject);
			}
		}
		bigChatItemDic.Clear();

		ScrollViewRefresh();
	}

	/// <summary>
	/// Stacks the panels above sortOrder: for example, 10 gives the window depth 11, each scroll
	/// view 12 and the face panel 13, while all of them share sortingOrder 10.
	/// </summary>
	public override void setSortOrder(int sortOrder)
	{
		UIPanel panel = transform.GetComponent<UIPanel>();
		UIPanel panel1 = worldScrollView.GetComponent<UIPanel>();
		UIPanel panel2 = teamScrollView.GetComponent<UIPanel>();
		UIPanel panel3 = guildScrollView.GetComponent<UIPanel>();
		UIPanel panel4 = privateScrollView.GetComponent<UIPanel>();
		UIPanel panel5 = systemScrollView.GetComponent<UIPanel>();

		panel.depth = sortOrder + 1;
		panel1.depth = panel.depth + 1;
		panel2.depth = panel.depth + 1;
		panel3.depth = panel.depth + 1;
		panel4.depth = panel.depth + 1;
		panel5.depth = panel.depth + 1;
		faceBrand.depth = panel.depth + 2;

		panel.sortingOrder = sortOrder;
		panel1.sortingOrder = sortOrder;
		panel2.sortingOrder = sortOrder;
		panel3.sortingOrder = sortOrder;
		panel4.sortingOrder = sortOrder;
		panel5.sortingOrder = sortOrder;
		faceBrand.sortingOrder = sortOrder;
	}


	/// <summary>
	/// Unboxes the callbacks, so data must be a ChatData; then subscribes cbChatInfo to incoming
	/// chat.
	/// </summary>
	public override void initData(object data)
	{
		info = (ChatData)data;
		Common.Singleton<chatCmd>.Instance.Listen_big(cbChatInfo);
	}

	void CloseBigChat(GameObject go, params object[] _params)
	{
		if (null != info.cb_CloseBigChat)
			info.cb_CloseBigChat();
	}

	//显示表情界面
	void ShowFacePanel(GameObject btn, params object[] _params)
	{
		bool isShow = faceBrand.gameObject.activeSelf;
		faceBrand.gameObject.SetActive(!isShow);
	}

	//关闭表情界面
	void MaskCLick(GameObject go, params object[] _params)
	{
		bool isShow = faceBrand.gameObject.activeSelf;
		if (isShow)
		{
			faceBrand.gameObject.SetActive(false);
		}
	}
	#endregion 界面回调

	/// <summary>
	/// 私聊
	/// </summary>
	public void PrivatrChat(string name, uint id)
	{
		privateTarget = id;
		ChatTypeNow = ChatType.Private;
		ChannelLabel.text = name;
		bottom.SetActive(true);

		foreach (var node in chatParentDic)
		{
			if (node.Key == ChatTypeNow)
			{
				node.Value.GetComponent<UIPanel>().alpha = 1;
			}
			else
			{
				node.Value.GetComponent<UIPanel>().alpha = 0;
			}
		}

		transform.Find("Content/MsgTypes/Btn_World").GetComponent<UIToggle>().Set(false);
		transform.Find("Content/MsgTypes/Btn_Team").GetComponent<UIToggle>().Set(false);
		transform.Find("Content/MsgTypes/Btn_Guild").GetComponent<UIToggle>().Set(false);
		transform.Find("Content/MsgTypes/Btn_Private").GetComponent<UIToggle>().Set(true);
		transform.Find("Content/MsgTypes/Btn_System").GetComponent<UIToggle>().Set(false);
	}

	//聊天逻辑
	void Send(GameObject go, params object[] _params)
	{
		// Checks use the trimmed text, so input made only of spaces ends up empty and is never
		// sent.
		string chatStr = ChatInput.value.Trim();
		//检验聊天间隔时间
		if (!CanChat(ChatTypeNow))
		{
			DDOLSingleton<UI_MsgBox>.Instance.NewBox("聊天频率频繁！");
			return;
		}

		//检验相同聊天
		if (ChatSame(ChatTypeNow, chatStr))
		{
			DDOLSingleton<UI_MsgBox>.Instance.NewBox("不能重复发送相同的内容！");
			return;
		}

		List<string> ignorelist = Common.Singleton<GameData>.Instance._ldb.getIgnoreList;
		foreach (var node in ignorelist)
		{
			// Skipping empty entries matters: IndexOf with an empty string returns 0, which would
			// reject every message.
			if (string.IsNullOrEmpty(node))
				continue;
			if (chatStr.IndexOf(node) != -1)
			{
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("敏感字不能使用");
				return;
			}
		}

		if (chatStr != null && chatStr != string.Empty)
		{
			// Non-private channels always send target 0; private chat keeps the id set by
			// PrivatrChat.
			if (ChatTypeNow != ChatType.Private)
				privateTarget = 0;
			if (null != info.cb_sendChat)
				info.cb_sendChat((byte)ChatTypeNow, ChatInput.value, privateTarget);
			ChatInput.value = string.Empty;

			bool isShow = faceBrand.gameObject.activeSelf;
			if (isShow)
			{
				faceBrand.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Allows sending when no own message has been recorded (sendTime 0) or when more than the
	/// channel limit has passed. For example, with Guild's 10 s limit and a last send at 100,
	/// sending is blocked at 109 and allowed at 110.5. Private's limit of 0 allows any later time.
	/// </summary>
	bool CanChat(ChatType chatType)
	{
		float time = curMyChatInfoDic[chatType].sendTime;
		float now = Time.time;
		if (time == 0)
		{
			return true;
		}

		if (now - time > limitTimeDic[chatType])
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// True when the text equals the last own message on this channel, by ordinal string equality.
	/// </summary>
	bool ChatSame(ChatType chatType, string nowChat)
	{
		string time = curMyChatInfoDic[chatType].content;
		if (time == nowChat)
		{
			return true;
		}

		return false;
	}

	#region 表情

	/// <summary>
	/// Maps face ids 101 to 120 to their frames, three per id; filled by LoadFace and passed to
	/// each BigChatItem.
	/// </summary>
	private Dictionary<int, List<Texture>> faceIdTexDic = new Dictionary<int, List<Texture>>();	//表情ID与图片
	//初始化表情
	void LoadFace(System.Action<UnityEngine.Object> cb_finished)
	{
		int iStartId = 101;   //表情开始ID
		//读取表情图片
		int child = 0;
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

					child++;
					if (child >= 60)	//加载所有图片初始化界面
					{
						int faceIndex = 0;
						foreach (var node in faceIdTexDic)
						{
							GameObject go = (GameObject)Instantiate(faceItem);
							ChatFace cf = go.AddComponent<ChatFace>();
							UITexture ut = go.AddComponent<UITexture>();

							go.transform.parent = faceBrand.transform;
							// Seven faces per row, 60 units apart: index 8 lands in column 1, row
							// 1, at (-192, 2).
							go.transform.localPosition = new Vector3(-252 + (faceIndex % 7) * 60, 62 - (faceIndex / 7) * 60, 0);
							go.transform.localScale = Vector3.one;

							UIEventListener.Get(go).SetHande(ClickFaceHandle);

							go.SetActive(true);
							cf.SetPic(node.Key, node.Value);
							faceIndex++;
						}

						cb_finished(this);
					}
				});
			}
			iStartId++;
		}
	}
	//点击表情回调
	void ClickFaceHandle(GameObject obj, params object[] _params)
	{
		// Appends the face to the input as #<id> text, for example #105.
		ChatInput.value += "#" + (obj.GetComponent<ChatFace>().FaceId);
	}

	#endregion

	#region 聊天逻辑
	//聊天回调
	void cbChatInfo(object[] cmd)
	{
		ChatInfo ci;
		ci = new ChatInfo();
		if ((bool)cmd[6])
		{
			ci.sendTime = Time.time;
			ci.type = (ChatType)cmd[0];
			ci.Samples = (float[])cmd[1];
			ci.sender = (string)cmd[2];
			ci.senderID = Convert.ToUInt16(cmd[3]);
			ci.isself = (bool)cmd[4];
			ci.playerId = Convert.ToUInt32(cmd[5]);
            ci.isSound = true;
		}
		else
		{
			ci.sendTime = Time.time;
			ci.type = (ChatType)cmd[0];
			ci.content = (string)cmd[1];
			ci.sender = (string)cmd[2];
			ci.senderID = Convert.ToUInt16(cmd[3]);
			ci.isself = (bool)cmd[4];
			ci.playerId = Convert.ToUInt32(cmd[5]);
            ci.isSound = false;
		}
		SetChatInfo(ci);
	}

	//保存自身每个频道的聊天
	void SaveMySelfChat(ChatInfo ci)
	{
		if (ci.isself)
		{
			if (!curMyChatInfoDic.ContainsKey(ci.type))
			{
				curMyChatInfoDic.Add(ci.type, ci);
			}
			else
			{
				curMyChatInfoDic[ci.type] = ci;
			}
		}
	}

	//设置聊天内容
	void SetChatInfo(ChatInfo ci)
	{
		SaveMySelfChat(ci);

		Transform brand = null;
		chatParentDic.TryGetValue(ci.type, out brand);
		if (brand != null)
		{
			if (ci.type != ChatType.System)
			{
                if (ci.isSound)
                {
                    GameObject biGameObject = (GameObject)Instantiate(SoundChatItem.gameObject);
                    biGameObject.transform.parent = brand;
                    biGameObject.transform.localScale = Vector3.one;
                    biGameObject.SetActive(true);

                    SoundChatItem b = biGameObject.GetComponent<SoundChatItem>();
                    b.Init(ci);
                    b.HeadClickFunc = info.cb_headClick;
                    StartCoroutine(SetBigChatItemPosition(biGameObject, ci.type));
                }
                else if (ci.isself)
				{
					GameObject biGameObject = (GameObject)Instantiate(MyChatItem.gameObject);
					biGameObject.transform.parent = brand;
					biGameObject.transform.localScale = Vector3.one;
					biGameObject.SetActive(true);

					BigChatItem b = biGameObject.GetComponent<BigChatItem>();
					b.Init(ci, faceIdTexDic, faceItem, font);
					b.HeadClickFunc = info.cb_headClick;
					StartCoroutine(SetBigChatItemPosition(biGameObject, ci.type));
				}
				else
				{
					GameObject biGameObject = (GameObject)Instantiate(BigChatItem.gameObject);
					biGameObject.transform.parent = brand;
					biGameObject.transform.localScale = Vector3.one;
					biGameObject.SetActive(true);

					BigChatItem b = biGameObject.GetComponent<BigChatItem>();
					b.Init(ci, faceIdTexDic, faceItem, font);
					b.HeadClickFunc = info.cb_headClick;
					StartCoroutine(SetBigChatItemPosition(biGameObject, ci.type));
				}

			}
			else
			{
				GameObject biGameObject = (GameObject)Instantiate(SystemChatItem.gameObject);
				biGameObject.transform.parent = brand;
				biGameObject.transform.localScale = Vector3.one;
				biGameObject.SetActive(true);

				SystemChatItem b = biGameObject.GetComponent<SystemChatItem>();
				b.Init(ci, font);
				StartCoroutine(SetBigChatItemPosition(biGameObject, ci.type));
			}
		}
	}

	//设置初始化聊天位置
	IEnumerator SetBigChatItemPosition(GameObject chatItem,ChatType chatType)
	{
		yield return null;
		yield return null;
		yield return null;

		chatItem.transform.localPosition = new Vector3( - 198, TotalBigHeight(chatItem, chatType), 0);
		RefreshPostion();
	}

	//计算聊天的高度
	float TotalBigHeight(GameObject chatItem, ChatType chatType)
	{
		float width = 0;

		List<GameObject> chatItemList = null;
		if (bigChatItemDic.ContainsKey(chatType))
		{
			chatItemList = bigChatItemDic[chatType];
		}
		else
		{
			chatItemList = new List<GameObject>();
			bigChatItemDic.Add(chatType, chatItemList);
		}

		if (chatItemList.Count == 0)
		{
			width = iniY;
			chatItemList.Add(chatItem);
			return width;
		}

		// On overflow the remaining items move up by the removed oldest item's height, and the new item is
		// then placed below the last one.
		if (chatItemList.Count > limitCount)	//大于聊天记录最大条数
		{
			GameObject del = chatItemList[0];
			float raiseHeight = del.transform.GetComponent<UIWidget>().height;
			chatItemList.RemoveAt(0);
			Destroy(del);

			//所有聊天坐标上升
			for (int i = 0; i < chatItemList.Count; i++)
			{
				chatItemList[i].transform.localPosition += new Vector3(0, raiseHeight, 0);
			}
		}

		GameObject Lastgo = chatItemList[chatItemList.Count - 1];
		float h = Lastgo.GetComponent<UIWidget>().height;
		width = Lastgo.transform.localPosition.y - h;
		chatItemList.Add(chatItem);
		return width;
	}

	private void RefreshPostion()
	{
		// Resets every channel's scroll view, not only the one that changed, and moves each bar to
		// value 1, the end of its range.
		worldScrollView.ResetPosition();
		worldScrollBar.value = 1;

		teamScrollView.ResetPosition();
		teamScrollBar.value = 1;

		guildScrollView.ResetPosition();
		guildScrollBar.value = 1;

		privateScrollView.ResetPosition();
		privateScrollBar.value = 1;

		systemScrollView.ResetPosition();
		systemScrollBar.value = 1;
	}

	/// <summary>
	/// Performs the same resets without moving the bars; used after Clear.
	/// </summary>
	void ScrollViewRefresh()
	{
		worldScrollView.ResetPosition();
		teamScrollView.ResetPosition();
		guildScrollView.ResetPosition();
		privateScrollView.ResetPosition();
		systemScrollView.ResetPosition();
	}
	#endregion
}
