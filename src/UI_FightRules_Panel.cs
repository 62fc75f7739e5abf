/*
 * Shows a rules popup for one of four RuleType modes. initData sets a title sprite, a header
 * sprite and two rich-text blocks. For FightSport and Boss it also builds reward rows by cloning
 * the Rewardstitle template under fightRewrads. Each row is tracked in lsTitle, which onShow
 * empties by destroying the rows and hiding their container. Start loads the background textures
 * and makes a tap on the mask close the panel through uiMgr, and onHide restores the title2 node
 * that the JieBiao case hides.
 */
using UnityEngine;
using System.Collections.Generic;
public class UI_FightRules_Panel : _baseUi
{

	public UIPanel mainPanel;
	public UIPanel contentPanel;
	public UITexture bg;
	public UITexture mask;
	public UISprite title;
	public UILabel val1;
	public UILabel val2;
	public UISprite sp1;
	public UISprite sp2;
	public Transform fightRewrads;
	public Transform Rewardstitle;
	/// <summary>
	/// Chooses the content that initData fills in; the value arrives boxed as initData's data
	/// argument.
	/// </summary>
	public enum RuleType
	{
		FightSport,
		YaBiao,
		JieBiao,
		Boss
	}
	void Start()
	{
		// Textures load asynchronously, so the background and mask can stay blank for a moment
		// after Start.
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/sportFight/jjc_gzdi",null,(Texture t,object p)=>{
			bg.mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao",null,(Texture t,object p)=>{
			mask.mainTexture = t;
		});
		// Only the template row's sprite gets the atlas here; the clones made by the reward
		// setters load their own.
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(a,_go)=>{
			Rewardstitle.Find("fightcoins").GetComponent<UISprite>().atlas = a;
		});
		contentPanel.GetComponent<UIScrollView>().ResetPosition();
		setFont (transform);
		// Tapping the mask closes the panel.
		UIEventListener.Get(mask.transform).SetHande(closeClick);
	}
	private void closeClick(GameObject go,object[] _params)
	{
		Common.Singleton<uiMgr>.Instance.closeUi (uiDefine.UI_TYPE.UI_FIGHTRULES);
	}
	public override void initData (object data)
	{
		// The unboxing cast throws if data is null or is neither a boxed RuleType nor a boxed int.
		RuleType rt = (RuleType)data;
		switch(rt)
		{
		case RuleType.FightSport:
			title.spriteName = "jjc_gzz";
			sp1.spriteName = "jjc_nr1";
			val1.text = s1;
			val2.text = s2;
			setFightRewards ();
			break;
		case RuleType.YaBiao:
		{
			title.spriteName = "yb_gzz2";
			sp1.spriteName = "yb_gzz4";
			val1.text = s3;
			val2.text = s4;
		}
			break;
		case RuleType.JieBiao:
		{
			title.spriteName = "yb_gzz1";
			sp1.spriteName = "yb_gzz3";
			val1.text = s5;
			val2.text = s6;
			// Only this case hides title2; onHide turns it back on so that the other modes show it
			// again.
			transform.Find("content/title2").gameObject.SetActive(false);
		}
			break;
		case RuleType.Boss:
		{
			title.spriteName = "sjbs_gzm";
			sp1.spriteName = "jjc_nr1";
			val1.text = s7;
			val2.text = s8;
			setRankBossRewards();
		}
			break;
		// An unknown value leaves the title, sp1 and both labels as the previous showing set them.
		default:
			break;
		}
		sp2.spriteName = "jjc_nr2";
		// The scroll is reset again because the new text and reward rows change the content size.
		contentPanel.GetComponent<UIScrollView> ().ResetPosition ();
	}
	/// <summary>
	/// The rule texts use NGUI colour markup, where [RRGGBBAA] starts a colour and [-] ends it.
	/// </summary>
	private string s1 = 
		"[423123FF]☆　擂台每日19:00～23:00开启 \n" +
		"☆　只要参加擂台挑战，都会获得擂台币奖励，擂台币可在商\n"+
		"      店兑换珍稀道具\n" +
		"☆　挑战胜利获得3积分，失败则扣减1积分\n" +
		"☆　战斗上限40回合，达到回合上限，随机一方获得胜利\n" +
		"☆　每月1日00:00进行竞技场奖励结算\n" +
		"☆　每赛季结算排名，奖励通过邮件发送[-]";
	private string s2 =
		"[423123FF]☆　获胜一场奖励3竞技场币，失败奖励1竞技场币[-]";
	
	private string s3 = 
		"[423123FF]☆　每次押送一辆镖车，押镖过程中会[-][7f1316FF]遇到劫镖者[-][423123FF] \n" +
		"☆　押送不同的镖车，会获得对应的[-][7f1316FF]奖励[-][423123FF] \n" +
		"☆　普通、高级镖没有开放时间限制 \n" +
		"☆　极品镖车只在每日的[-][7f1316FF]19:30-20:30[-][423123FF]时间开放[-]";
	private string s4 = 
		"[423123FF]☆　普通镖车：最多可获得[-][7f1316FF]5[-][423123FF]元宝，每次被劫[-][7f1316FF]损失1元宝[-][423123FF]，每天\n" +
		"      最多押送3趟普通镖车 \n" +
		"☆　高级镖车：最多可获得[-][7f1316FF]5[-][423123FF]瓶体力药水，每次被劫[-][7f1316FF]损失1瓶体\n" +
		"      力药水[-][423123FF]，每天最多押送2趟高级镖车 \n" +
		"☆　极品镖车：按等级获得[-][7f1316FF]大量[-][423123FF]金币，每次被劫[-][7f1316FF]损失三分之一\n" +
		"      金币[-][423123FF]，每天最多押送3趟极品镖车 \n" +
		"☆　押镖过程中，每次最多[-][7f1316FF]被劫2次[-][423123FF][-]";

	private string s5 = 
		"[423123FF]☆　劫镖只在活动时间开放，活动时间为[-][7f1316FF]每日19:30-21:00[-][423123FF] \n" +
		"☆　每个玩家无论劫镖成功失败，每天可以[-][7f1316FF]劫镖6次[-][423123FF] \n" +
		"☆　成功打劫镖车，获得对应镖车类型损失的奖励 \n" +
		"☆　点击劫镖按钮，玩家会[-][7f1316FF]匹配到对应等级[-][423123FF]的镖车[-]";
	private string s6 =
		"[423123FF][-]";
	private string s7 = 
		"[423123FF]☆　活动开放时间[-][7f1316FF]12：00-13：00[-][423123FF]\n" +
		"☆　活动必须[-][7f1316FF]组队[-][423123FF]才能进入\n" +
		"☆　妖魔入侵的怪物每天都可能会变化\n" +
		"☆　全服奖励:当全服伤害值达到一定阶段，可以领取当天对应\n" +
		"      的阶段奖励，共[-][7f1316FF]3个[-][423123FF]阶段奖励\n" +
		"☆　个人排名奖励：活动结束后会统计[-][7f1316FF]个人总伤害排名[-][423123FF]，可在\n" +
		"      界面领取对应奖励\n" +
		"☆　所有奖励请在当天领取，[-][7f1316FF]第二日会自动重置";
	private string s8 = string.Empty;

	/// <summary>
	/// Holds the reward rows created by either setter; its Count also gives the vertical slot of
	/// the next row.
	/// </summary>
	List<GameObject> lsTitle = new List<GameObject>();

	public override void initRes (System.Action<Object> cb_finished)
	{
		cb_finished (this);
	}

	public override void onHide ()
	{
		transform.Find ("content/title2").gameObject.SetActive (true);
	}

	public override void onShow ()
	{
		clearFightRewards ();
	}

	public override void setSortOrder (int sortOrder)
	{
		// The content panel sits one step above the main panel in both depth and sorting order.
		// For example, sortOrder 10 gives the main panel depth 11 and order 10, and the content
		// panel depth 12 and order 11.
		mainPanel.depth = sortOrder+1;
		mainPanel.sortingOrder = sortOrder;
		contentPanel.depth = sortOrder + 2;
		contentPanel.sortingOrder = sortOrder+1;
	}
	void setFightRewards()
	{
		fightRewrads.gameObject.SetActive (true);
		List<ldbDefine.fightSports> lsRewards = Common.Singleton<GameData>.Instance._ldb.getFightSportsRewards ();
		for(int i=0;i<lsRewards.Count;++i)
		{
			GameObject go = GameObject.Instantiate (Rewardstitle.gameObject);
			// The clone is passed as the callback parameter so that each load writes into its own
			// row.
			Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",go,(a,_go)=>{
				GameObject gg = (GameObject)_go;
				UISprite sp = gg.transform.Find("fightcoins").GetComponent<UISprite>();
				sp.atlas = a;
				sp.spriteName = "ltb";
			});
			Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/11097",go,(t,_go)=>{
				GameObject gg = (GameObject)_go;
				gg.transform.Find("coins").GetComponent<UITexture>().mainTexture = t;
				// The coins column appears only after its icon has loaded.
				gg.transform.Find("coins").gameObject.SetActive(true);
			});
			go.GetComponent<UILabel> ().text = lsRewards [i].title;
			go.transform.Find ("fightcoins/val").GetComponent<UILabel> ().text = lsRewards [i].fightCoins.ToString ();
			go.transform.Find ("coins/val").GetComponent<UILabel> ().text = lsRewards [i].coins.ToString ();
			go.transform.SetParent (fightRewrads);
			go.transform.localScale = Vector3.one;
			// Rows stack 55 units apart from y = -45, so the third row (Count 2) lands at y =
			// -155.
			go.transform.localPosition = new Vector3 (65,-45-lsTitle.Count*55);
			go.SetActive (true);
			lsTitle.Add (go);
		}
	}

	void setRankBossRewards()
	{
		fightRewrads.gameObject.SetActive (true);
		List<ldbDefine.fightBossReward> lsRewards = Common.Singleton<GameData>.Instance._ldb.getRankBossRewards ();
		for(int i=0;i<lsRewards.Count;++i)
		{
			GameObject go = GameObject.Instantiate (Rewardstitle.gameObject);
			Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",go,(a,_go)=>{
				GameObject gg = (GameObject)_go;
				UISprite sp = gg.transform.Find("fightcoins").GetComponent<UISprite>();
				sp.atlas = a;
				sp.spriteName = "ltb";
			});
			Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/11090",go,(t,_go)=>{
				GameObject gg = (GameObject)_go;
				gg.transform.Find("coins").GetComponent<UITexture>().mainTexture = t;
			});
			go.GetComponent<UILabel> ().text = lsRewards [i].title;
			go.transform.Find ("fightcoins/val").GetComponent<UILabel> ().text = lsRewards [i].coins.ToString ();
			// A zero or negative count hides the second column instead of showing it. Its icon
			// still loads but stays hidden, because this callback never activates the column.
			if (lsRewards [i].hunshiCount > 0) {
				go.transform.Find ("coins/val").GetComponent<UILabel> ().text = lsRewards [i].hunshiCount.ToString ();
				go.transform.Find ("coins").gameObject.SetActive (true);
			} else {
				go.transform.Find ("coins").gameObject.SetActive (false);
			}
			go.transform.SetParent (fightRewrads);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3 (65,-45-lsTitle.Count*55);
			go.SetActive (true);
			lsTitle.Add (go);
		}
	}

	void clearFightRewards()
	{
		// The container is hidden so that nothing shows until a setter turns it on again.
		fightRewrads.gameObject.SetActive (false);
		lsTitle.ForEach (delegate(GameObject go) {
			Destroy (go);
		});
		// Clearing matters because lsTitle.Count positions new rows; stale entries would push the
		// next rows lower.
		lsTitle.Clear ();
	}
}
