/*
 * Shows an unlock popup for one of three features (jjc, sl, zyt). initData picks that feature's
 * picture, title image and title word, loads the images and plays a looping light animation. The
 * tip text and the mask's close handler are attached only in the animation callback, and Close
 * goes through uiMgr and detaches the handler again.
 */
using System;
using UnityEngine;

public class UI_Deblocking_Panel : _baseUi 
{
	public enum deblockType{
		jjc=0,
		sl=1,
		zyt=2
	}
	
	/// <summary>
	/// Wrapper passed boxed to initData. A value that is not a DeblockType makes the unboxing cast
	/// throw.
	/// </summary>
	public struct DeblockType{
		public deblockType type ;
	}
	
	DeblockType dt  ;
	
	void Awake(){
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/shared/zhezhao", null, (Texture t, object p)=>{
			transform.Find("Mask").GetComponent<UITexture>().mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/deblocking/gnkqdi", null, (Texture t, object p)=>{
			transform.Find("Panel/BG").GetComponent<UITexture>().mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/deblocking/kqmzk", null, (Texture t, object p)=>{
			transform.Find("Panel/Title").GetComponent<UITexture>().mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/deblocking/xgnkq", null, (Texture t, object p)=>{
			transform.Find("Panel/New").GetComponent<UITexture>().mainTexture = t;
		});
	}
	public override void initData (object data)
	{
		dt = (DeblockType)data;
		SpinePlugin spine = transform.Find ("light").GetComponent<SpinePlugin> ();
		spine.transform.localPosition = Vector3.zero;
		spine.transform.localScale = new Vector3 (100, 100, 100);
		// The tap-to-close handler and the tip are attached in the spine callback, so the popup
		// cannot be dismissed before that callback runs.
		spine.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
        (string s) => {
		UIEventListener.Get(transform.Find("Mask")).SetHande(Close);
		transform.Find("Panel/Tip").GetComponent<UILabel>().text = "点击任意一处关闭";
        }, new string[]{ "anim_1" }));
		
		
		
		string texImgName = string.Empty;
		string texTitleImgName = string.Empty;
		string title = string.Empty;
		// Each case sets the picture name, the title image name (the picture name plus "z") and
		// the title word used in the label below. An undefined value leaves all three empty.
		switch (dt.type) {
			
		case deblockType.jjc:
			texImgName = "jjc";
			texTitleImgName = "jjcz";
			title = "竞技场";
			break;
		case deblockType.sl:
			texImgName = "sl";
			texTitleImgName = "slz";
			title = "试炼";
			break;
		case deblockType.zyt:
			texImgName = "zyt";
			texTitleImgName = "zytz";
			title = "镇妖塔";
			break;
		};
		
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/deblocking/"+texImgName, null, (Texture t, object p)=>{
			transform.Find("Panel/Pic").GetComponent<UITexture>().mainTexture = t;
		});
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/ui/deblocking/"+texTitleImgName, null, (Texture t, object p)=>{
			transform.Find("Panel/TitlePic").GetComponent<UITexture>().mainTexture = t;
		});
		transform.Find("Panel/Lab").GetComponent<UILabel>().text = "完成"+title+"任务可获得丰厚奖励";
        setFont(transform);
	}
	public override void initRes (Action<UnityEngine.Object> cb_finished)
	{
		cb_finished (this);
	}
	public override void onHide ()
	{ 
		// Clearing the tip means it stays hidden on the next showing until the animation callback
		// sets it again.
		transform.Find ("Panel/Tip").GetComponent<UILabel> ().text = string.Empty;
	
	}
	public override void onShow () 
	{
		
	}
	public override void setSortOrder (int sortOrder)
	{
		UIPanel panel = GetComponent<UIPanel> ();
		panel.depth = sortOrder;
		panel.sortingOrder = sortOrder;
		UIPanel panel2 = transform.Find ("Panel").GetComponent<UIPanel> ();
		// The inner panel and the spine light both sit one above the base, so the content draws
		// over the mask.
		panel2.depth = sortOrder + 1;
		panel2.sortingOrder = sortOrder +1;
        transform.Find("light").GetComponent<SpinePlugin>().SetSortOrder(sortOrder + 1);
	}
	
	private void Close(GameObject go, params object[] _params){
		Common.Singleton<uiMgr>.Instance.closeUi (uiDefine.UI_TYPE.UI_DEBLOCKING);
		// The handler is removed after closing so the mask does nothing until the next initData
		// attaches it again.
		UIEventListener.Get(transform.Find("Mask")).SetHande(null);
	}
}
