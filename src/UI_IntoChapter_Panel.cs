/*
 * Shows a chapter's reward-box panel: one progress bar per gate and a box that can be opened once
 * every gate reaches its target. initRes loads the background textures, then chains the loads for
 * the chapter-item template and the spine box before calling cb_finished. initData relies on that
 * Box, fills the list, and picks the box's handler and animation. onShow registers the reply
 * handler; cbOpenChapterBox fades the panel and Play runs the opening effect. _play then spreads
 * the reward spines over the lv positions, and CloseEff destroys them and closes through CloseUI.
 * onHide clears the list items and resets openFlag and alpha so the panel can be reused.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class UI_IntoChapter_Panel : _baseUi
{
	/// <summary>
	/// Passed boxed as initData's argument. progress carries chapterId, boxId, boxIsOpen and the
	/// per-gate counts; CloseUI is called on a mask click and after the reward effect.
	/// </summary>
	public struct ChapterStruct
	{
		public structDefine.chapterProgress progress;

		public Action CloseUI;
	}

	/// <summary>
	/// Local positions for up to nine reward spines, row by row in a 3x3 grid with 120 units
	/// between them; _play places the i-th reward at lv[i].
	/// </summary>
	private List<Vector3> lv = new List<Vector3>
{
new Vector3(218f, 110f, 0f),
new Vector3(338f, 110f, 0f),
new Vector3(458f, 110f, 0f),
new Vector3(218f, -10f, 0f),
new Vector3(338f, -10f, 0f),
new Vector3(458f, -10f, 0f),
new Vector3(218f, -130f, 0f),
new Vector3(338f, -130f, 0f),
new Vector3(458f, -130f, 0f)
};

	private ChapterStruct cs;

	private SpinePlugin Box;

	/// <summary>
	/// True means the box can be opened. initData clears it when the box is already open or any
	/// gate is below target, and onHide restores it so the next initData starts from true.
	/// </summary>
	private bool openFlag = true;

	private GameObject Popup;

	/// <summary>
	/// Base order saved by setSortOrder; Play stacks the reward spines above it.
	/// </summary>
	private int sortingOrder;

	public override void initData(object data)
	{
		// The cast throws InvalidCastException if data is not a ChapterStruct.
		cs = (ChapterStruct)data;
		Dictionary<string, List<ldbDefine.ChapterProgress>> chapterProgress = Singleton<GameData>.Instance._ldb.getChapterProgress;
		// The list is indexed with boxId - 1 below, so boxId is 1-based: boxId 2 reads list[1].
		List<ldbDefine.ChapterProgress> list = chapterProgress[cs.progress.chapterId.ToString()];
		Dictionary<string, ldbDefine.CHAPACTER_INFO.gateInfo> chapterConfigInfo = Singleton<GameData>.Instance._ldb.getChapterConfigInfo((byte)cs.progress.chapterId);
		// The level art is chosen by boxId, e.g. boxId 2 loads "jl_jd2".
		string text = "jl_jd" + cs.progress.boxId;
		Singleton<resLoad>.Instance.loadResAsync("BigBg/ui/chapterDes/" + text, null, delegate(Texture t, object go)
		{
			base.transform.Find("Content/Level").GetComponent<UITexture>().mainTexture = t;
		});
		Transform transform = base.transform.Find("Chapter");
		Transform transform2 = base.transform.Find("Content/ChapterList");
		Transform transform3 = base.transform.Find("Content/Btn");
		// Box stays null until the spine load in initRes finishes; later lines call Box.play
		// without a check, so initRes must complete before initData.
		if (Box != null)
		{
			Box.SetSkin("x_" + cs.progress.boxId);
		}
		if (cs.progress.boxIsOpen)
		{
			openFlag = false;
		}
		// Six gate targets from the box's row, gate_1 to gate_6 in order; num - 1 indexes both
		// this list and progress.progress.
		List<int> list2 = new List<int>();
		int index = cs.progress.boxId - 1;
		list2.Add(list[index].gate_1);
		list2.Add(list[index].gate_2);
		list2.Add(list[index].gate_3);
		list2.Add(list[index].gate_4);
		list2.Add(list[index].gate_5);
		list2.Add(list[index].gate_6);
		int num = 1;
		// One item per chapterProgress key, cloned from the hidden "Chapter" template under
		// ChapterList. num counts from 1, so item n compares progress[n-1] with list2[n-1].
		foreach (string key in chapterProgress.Keys)
		{
			GameObject chapterItem = NGUITools.AddChild(transform2.gameObject, transform.gameObject);
			chapterItem.name = key;
			chapterItem.SetActive(true);
			Singleton<resLoad>.Instance.loadResAsync("Icon/head/fight_" + chapterConfigInfo[key].monType, chapterItem, delegate(Texture t, object go)
			{
				((GameObject)go).transform.GetComponent<UITexture>().mainTexture = t;
			});
			chapterItem.transform.Find("Label").GetComponent<UILabel>().text = Singleton<GameData>.Instance._ldb.getChapterDes((byte)cs.progress.chapterId).name + " " + num;
			chapterItem.transform.Find("Slider/Label").GetComponent<UILabel>().text = cs.progress.progress[num - 1] + "/" + list2[num - 1];
			// The float casts avoid integer division: progress 3 against target 5 shows "3/5" with
			// fill 0.6 instead of 0.
			chapterItem.transform.Find("Slider").GetComponent<UITexture>().fillAmount = (float)cs.progress.progress[num - 1] / (float)list2[num - 1];
			// Any gate below target makes the box unopenable, e.g. 3 - 5 = -2.
			if (cs.progress.progress[num - 1] - list2[num - 1] < 0)
			{
				openFlag = false;
			}
			num++;
		}
		// Openable: the press handler is cleared, a click sends OpenBox, and anim_2 loops.
		// Otherwise a press shows the reward preview. An opened box with boxId 3 or more loops
		// anim_5; otherwise boxId 3 or less loops anim_1, and an unopened box with boxId 4 or more
		// gets no new animation.
		if (openFlag)
		{
			UIEventListener.Get(transform3).onPress = null;
			UIEventListener.Get(transform3).SetHande(OpenBox);
			Box.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate
			{
			}, "anim_2"));
		}
		else
		{
			UIEventListener.Get(transform3).SetHande(null);
			UIEventListener.Get(transform3).onPress = BoxOnPress;
			if (cs.progress.boxId >= 3 && cs.progress.boxIsOpen)
			{
				Box.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate
				{
				}, "anim_5"));
			}
			else if (cs.progress.boxId <= 3)
			{
				Box.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate
				{
				}, "anim_1"));
			}
		}
		// Reposition lays out the new items now, and repositionNow asks the grid to lay them out
		// again on its next update.
		UIGrid component = transform2.GetComponent<UIGrid>();
		component.Reposition();
		component.repositionNow = true;
	}

	private void Awake()
	{
		// Cached here because initRes callbacks and setSortOrder use Popup without waiting for
		// initData.
		Popup = base.transform.Find("Popup").gameObject;
	}

	public override void initRes(Action<UnityEngine.Object> cb_finished)
	{
		// These loads run concurrently. Only the nested chain ending with the frame on Box calls
		// cb_finished, so readiness means Box exists and setFont has run; the mask and popup loads
		// may still finish afterwards.
		Singleton<resLoad>.Instance.loadResAsync("BigBg/ui/chapterDes/jl_di", null, delegate(Texture t, object go)
		{
			base.transform.Find("Content").GetComponent<UITexture>().mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync("BigBg/ui/chapterDes/jl_bt", null, delegate(Texture t, object go)
		{
			base.transform.Find("Title").GetComponent<UITexture>().mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync("BigBg/ui/chapterDes/jl_jxbx", null, delegate(Texture t, object go)
		{
			base.transform.Find("Content/texture").GetComponent<UITexture>().mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync("BigBg/ui/chapterDes/jl_tx", null, delegate(Texture t, object go)
		{
			base.transform.Find("Chapter/Frame").GetComponent<UITexture>().mainTexture = t;
			Singleton<resLoad>.Instance.loadResAsync("BigBg/ui/chapterDes/jl_jdt1", null, delegate(Texture t2, object go2)
			{
				base.transform.Find("Chapter/Slider").GetComponent<UITexture>().mainTexture = t2;
				Singleton<resLoad>.Instance.loadResAsync("BigBg/ui/chapterDes/jl_jdt2", null, delegate(Texture t3, object go3)
				{
					base.transform.Find("Chapter/Slider/BG").GetComponent<UITexture>().mainTexture = t3;
					Singleton<resLoad>.Instance.loadResAsync("Prefab/spine/ui/Level_rewards", null, delegate(SpinePlugin s, object go4)
					{
						// The box spine is instantiated from the loaded prefab, parented under
						// Content/Btn and scaled 100x.
						Box = UnityEngine.Object.Instantiate(s);
						Box.transform.SetParent(base.transform.Find("Content/Btn"));
						Box.transform.localPosition = new Vector3(-258f, 23f);
						Box.transform.localScale = Vector3.one * 100f;
						// Box is passed as context so the callback sets the frame on that
						// instance.
						Singleton<resLoad>.Instance.loadResAsync("Icon/item/itemkuang2", Box, delegate(Texture t4, object go5)
						{
							SpinePlugin spinePlugin = (SpinePlugin)go5;
							spinePlugin.transform.Find("SkeletonUtility-Root/root/wp/Panel/Item/Fram").GetComponent<UITexture>().mainTexture = t4;
							setFont(base.transform);
							cb_finished(this);
						});
					});
				});
			});
		});
		Singleton<resLoad>.Instance.loadResAsync("BigBg/shared/zhezhao", null, delegate(Texture t, object go)
		{
			base.transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
			Popup.transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync("Icon/item/itemkuang2", null, delegate(Texture t, object _go2)
		{
			Popup.transform.Find("Item/Fram").GetComponent<UITexture>().mainTexture = t;
		});
		Singleton<resLoad>.Instance.loadResAsync("BigBg/ui/chapterDes/jl_jlk", null, delegate(Texture t, object go)
		{
			base.transform.Find("Popup/BG").GetComponent<UITexture>().mainTexture = t;
		});
		UIEventListener.Get(base.transform.Find("Mask")).SetHande(BGOnClick);
	}

	public override void onHide()
	{
		Transform transform = base.transform.Find("Content/ChapterList");
		// Destroy is deferred to the end of the frame, so childCount and the child indices stay
		// stable while looping.
		for (int i = 0; i < transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
		}
		// Pairs with the Register in onShow, so open replies reach the panel only while it is
		// shown.
		Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_openChapterBox, cbOpenChapterBox);
		openFlag = true;
		// Undoes the near-zero alpha set by cbOpenChapterBox.
		base.transform.GetComponent<UIPanel>().alpha = 1f;
		Box.setAlpha(1f);
	}

	public override void onShow()
	{
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_openChapterBox, cbOpenChapterBox);
	}

	public override void setSortOrder(int sortOrder)
	{
		sortingOrder = sortOrder;
		// The panel sits at sortOrder, Box and its inner panel at +1, and Popup at +2 so the
		// preview draws above the box; Play starts the reward spines at +2.
		UIPanel component = base.transform.GetComponent<UIPanel>();
		component.sortingOrder = sortOrder;
		component.depth = sortOrder;
		UIPanel component2 = Popup.GetComponent<UIPanel>();
		component2.sortingOrder = sortOrder + 2;
		component2.depth = sortOrder + 2;
		Box.SetSortOrder(sortOrder + 1);
		UIPanel component3 = Box.transform.Find("SkeletonUtility-Root/root/wp/Panel").GetComponent<UIPanel>();
		component3.sortingOrder = sortOrder + 1;
		component3.depth = sortOrder + 1;
	}

	private void BGOnClick(GameObject go, params object[] _Param)
	{
		cs.CloseUI();
	}

	private void OpenBox(GameObject go, params object[] _Param)
	{
		// The reply comes back through fc_openChapterBox to cbOpenChapterBox, which onShow
		// registered.
		sendPack.OpenChapterBox((byte)cs.progress.chapterId, true, null);
	}

	/// <summary>
	/// Press-and-hold preview: flag true on press fills and shows Popup, and false on release
	/// destroys the clones and hides it.
	/// </summary>
	private void BoxOnPress(GameObject go, bool flag)
	{
		if (flag)
		{
			Dictionary<string, List<ldbDefine.ChapterProgress>> chapterProgress = Singleton<GameData>.Instance._ldb.getChapterProgress;
			// Rewards are looked up by the player's current map chapter, while initData uses the
			// panel's chapterId key. These can differ if the panel shows another chapter.
			List<structDefine.itemCount> rewards = chapterProgress[Singleton<GameData>.Instance._roleInfo.mapId.chapter.ToString()][cs.progress.boxId - 1].rewards;
			GameObject itemTemplate = Popup.transform.Find("Item").gameObject;
			GameObject grid = Popup.transform.Find("Grid").gameObject;
			for (int i = 0; i < rewards.Count; i++)
			{
				// Each reward is cloned from the hidden Item template into Grid and named by its
				// index; the clone is passed to the icon load so the callback sets the right
				// texture.
				GameObject gameObject = NGUITools.AddChild(grid, itemTemplate);
				gameObject.name = i.ToString();
				gameObject.SetActive(true);
				Singleton<resLoad>.Instance.loadResAsync("Icon/item/" + rewards[i].typeId, gameObject, delegate(Texture t, object _go2)
				{
					GameObject gameObject2 = (GameObject)_go2;
					gameObject2.GetComponent<UITexture>().mainTexture = t;
				});
				gameObject.transform.Find("Num").GetComponent<UILabel>().text = rewards[i].count.ToString();
				gameObject.transform.Find("Name").GetComponent<UILabel>().text = Singleton<GameData>.Instance._ldb.getItemDes(rewards[i].typeId).itemName;
			}
			UIGrid component = grid.GetComponent<UIGrid>();
			component.Reposition();
			component.repositionNow = true;
			Popup.gameObject.SetActive(true);
		}
		else
		{
			Transform transform = Popup.transform.Find("Grid");
			for (int j = 0; j < transform.childCount; j++)
			{
				UnityEngine.Object.Destroy(transform.GetChild(j).gameObject);
			}
			Popup.gameObject.SetActive(false);
		}
	}

	private void cbOpenChapterBox(object[] objs)
	{
		// objs[0] is the success flag and objs[1] the reward list; on false nothing changes.
		bool flag = (bool)objs[0];
		List<structDefine.itemCount> lc = (List<structDefine.itemCount>)objs[1];
		if (flag)
		{
			Transform transform = base.transform.Find("Content/Btn");
			// Switches the button to preview only, so the box cannot be opened again.
			UIEventListener.Get(transform).SetHande(null);
			UIEventListener.Get(transform).onPress = BoxOnPress;
			// The panel and Box fade nearly invisible while the effect plays; onHide restores them
			// to 1.
			base.transform.GetComponent<UIPanel>().alpha = 0.01f;
			Box.setAlpha(0.01f);
			Play(lc);
		}
	}

	private void Play(List<structDefine.itemCount> lc)
	{
		// lsp is filled only in the icon-load callbacks, so when _play reads it, it holds the
		// spines whose icons have loaded, in completion order.
		List<SpinePlugin> lsp = new List<SpinePlugin>();
		for (int i = 0; i < lc.Count; i++)
		{
			// Each reward is a Box clone under the first UIRoot, hidden until _play, with order
			// sortingOrder + 2 + i so later rewards draw above earlier ones.
			SpinePlugin spinePlugin = UnityEngine.Object.Instantiate(Box);
			spinePlugin.transform.SetParent(UIRoot.list[0].transform);
			spinePlugin.gameObject.SetActive(false);
			spinePlugin.transform.localPosition = Vector3.zero;
			spinePlugin.SetSortOrder(sortingOrder + 2 + i);
			spinePlugin.transform.localScale = Vector3.one * 100f;
			Singleton<resLoad>.Instance.loadResAsync("Icon/item/" + lc[i].typeId, spinePlugin, delegate(Texture t, object go)
			{
				SpinePlugin spinePlugin2 = (SpinePlugin)go;
				spinePlugin2.transform.Find("SkeletonUtility-Root/root/wp/Panel/Item").GetComponent<UITexture>().mainTexture = t;
				lsp.Add(spinePlugin2);
			});
			spinePlugin.transform.Find("SkeletonUtility-Root/root/wp/Panel/Item/Lab").GetComponent<UILabel>().text = lc[i].count.ToString();
		}
		// go4 is a separate box clone with this box's skin. It plays anim_3 once, and its
		// onAttackEvent calls _play to reveal the rewards.
		SpinePlugin go4 = UnityEngine.Object.Instantiate(Box);
		go4.transform.SetParent(UIRoot.list[0].transform);
		go4.transform.localPosition = Vector3.zero;
		go4.transform.localScale = Vector3.one * 100f;
		go4.SetSkin("x_" + cs.progress.boxId);
		go4.onAttackEvent = delegate
		{
			_play(lsp, lv, go4);
		};
		go4.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate
		{
		}, "anim_3"));
		// The collider lets go4 receive the click that _play binds to CloseEff.
		BoxCollider boxCollider = go4.gameObject.AddComponent<BoxCollider>();
		boxCollider.center = Vector3.zero;
		boxCollider.size = new Vector3(13f, 8f, 1f);
	}

	private void _play(List<SpinePlugin> lsp, List<Vector3> lv, SpinePlugin go)
	{
		// The third reward goes to lv[2], (458, 110). As each finishes anim_k2, the click handler
		// is bound again with go and lsp and go loops anim_4.
		for (int i = 0; i < lsp.Count; i++)
		{
			SpinePlugin spinePlugin = lsp[i];
			spinePlugin.transform.localPosition = lv[i];
			spinePlugin.gameObject.SetActive(true);
			spinePlugin.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate
			{
				UIEventListener.Get(go.gameObject).SetHande(CloseEff, go, lsp);
				go.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate
				{
				}, "anim_4"));
			}, "anim_k2"));
		}
	}

	private void CloseEff(GameObject go, params object[] param)
	{
		// The parameter order matches the SetHande call in _play.
		SpinePlugin spinePlugin = (SpinePlugin)param[0];
		List<SpinePlugin> list = (List<SpinePlugin>)param[1];
		UnityEngine.Object.Destroy(spinePlugin.gameObject);
		for (int i = 0; i < list.Count; i++)
		{
			UnityEngine.Object.Destroy(list[i].gameObject);
		}
		// Closes through BGOnClick, which calls cs.CloseUI.
		BGOnClick(null, new object[0]);
	}

	private void Update()
	{
		// The Space key opens UI_OpenBox_Panel with eight entries, each item 10001 with count 1
		// and boxId 1; its Close delegate only logs a message.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			List<structDefine.itemCount> lis = new List<structDefine.itemCount>();
			structDefine.itemCount item = new structDefine.itemCount(10001, 1);
			structDefine.itemCount item2 = new structDefine.itemCount(10001, 1);
			structDefine.itemCount item3 = new structDefine.itemCount(10001, 1);
			structDefine.itemCount item4 = new structDefine.itemCount(10001, 1);
			structDefine.itemCount item5 = new structDefine.itemCount(10001, 1);
			structDefine.itemCount item6 = new structDefine.itemCount(10001, 1);
			structDefine.itemCount item7 = new structDefine.itemCount(10001, 1);
			structDefine.itemCount item8 = new structDefine.itemCount(10001, 1);
			lis.Add(item);
			lis.Add(item2);
			lis.Add(item3);
			lis.Add(item4);
			lis.Add(item5);
			lis.Add(item6);
			lis.Add(item7);
			lis.Add(item8);
			Singleton<uiMgr>.Instance.showUi<UI_OpenBox_Panel>(uiDefine.UI_TYPE.UI_OPENBOX, delegate(_baseUi ui)
			{
				UI_OpenBox_Panel.OpenBoxStruct openBoxStruct = default(UI_OpenBox_Panel.OpenBoxStruct);
				openBoxStruct.lis = lis;
				openBoxStruct.boxId = 1;
				openBoxStruct.Close = delegate
				{
					Debug.Log("关闭");
				};
				ui.initData(openBoxStruct);
			});
		}
	}
}
