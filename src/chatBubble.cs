/*
 * Shows a timed speech bubble above a game object, mixing label text with face icons. createChat
 * keeps one bubble per parent in dicGoChat: it reuses the cached bubble, or loads and instantiates
 * the bubble prefab for the first message. Either way it fills the bubble through ShowChatExpress
 * and then starts the hide timer. ShowChatExpress gets text and icon positions from ChatString and
 * adds a ChatFace for each icon whose id has textures. HideChat hides the bubble after 5 seconds,
 * and StartHide cancels any earlier pending hide for the same bubble.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class chatBubble : MonoBehaviour {

	private int curFaceId = 0;
	/// <summary>
	/// Bubbles per parent object; only the first entry is reused, and an entry is added only when
	/// the prefab load callback runs.
	/// </summary>
	Dictionary<GameObject,List<GameObject>> dicGoChat = new Dictionary<GameObject, List<GameObject>>();
	/// <summary>
	/// The running hide coroutine for each bubble, so StartHide can stop it before starting
	/// another.
	/// </summary>
	Dictionary<GameObject,Coroutine> dicHide = new Dictionary<GameObject, Coroutine>();
	/// <summary>
	/// Frame index passed to the next ChatFace; it cycles 0, 1, 2 while consecutive icons share a
	/// face id and drops to 0 when the id changes.
	/// </summary>
	int  picIndex = 1;
	/// <summary>
	/// Face id to animation textures; it is replaced on each createChat call and read by
	/// ShowChatExpress, and null means text only.
	/// </summary>
	Dictionary<int, List<Texture>> faceIdTexDic = new Dictionary<int, List<Texture>>();

	public void createChat(GameObject parent,string content,Dictionary<int, List<Texture>> _faceIdTexDic)
	{
		if(!dicGoChat.ContainsKey(parent))
		{
			dicGoChat.Add(parent,new List<GameObject>());
		}

		faceIdTexDic = _faceIdTexDic;

		// A bubble already exists for this parent, so its old icons are destroyed before the new
		// content is laid out.
		if(dicGoChat[parent].Count > 0)
		{
			GameObject chatUI = dicGoChat[parent][0];
			chatUI.SetActive(true);
			UISprite diPic = chatUI.transform.Find("di").GetComponent<UISprite>();
			UILabel chatLabel = chatUI.transform.Find("label").GetComponent<UILabel>();
			
			Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>(
				"Share/Atlas/ui_shared", null,(a,b) => {
					diPic.atlas = a;
				});
			chatLabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
			
			var ExpressContentTran = chatUI.transform.Find("expressContent");
			NGUITools.DestroyChildren(ExpressContentTran);
			ShowChatExpress(Common.Singleton<GameData>.Instance._font2, ExpressContentTran, chatLabel, content);
			
			
			// A new message replaces the previous hide timer, so the bubble stays for a full 5 seconds.
			StartHide(chatUI);
		}
		else
		{


			Common.Singleton<resLoad>.Instance.loadRes<UnityEngine.Object>(
				"Prefab/ui/FightChat/chatBubble",
				(obj)=>{

					GameObject prefab = Object.Instantiate(obj) as GameObject;
					prefab.transform.parent = parent.transform;
					// Puts the bubble 2.5 units above the parent and scales the UI prefab down to
					// 1/80 in the parent's space.
					prefab.transform.localPosition = new Vector3(0f,2.5f,0f);
					prefab.transform.localScale = new Vector3(1f/80f,1f/80f,1f/80f);    
					UISprite diPic = prefab.transform.Find("di").GetComponent<UISprite>();
					UILabel chatLabel = prefab.transform.Find("label").GetComponent<UILabel>();

					Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>(
						"Share/Atlas/ui_shared", null,(a,b) => {
							diPic.atlas = a;
						});

					chatLabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
					
					var ExpressContentTran = prefab.transform.Find("expressContent");
					// The bubble is registered inside the load callback, so later messages for
					// this parent take the reuse branch.
					dicGoChat[parent].Add(prefab);
					ShowChatExpress(Common.Singleton<GameData>.Instance._font2, ExpressContentTran, chatLabel, content);
					
					
					StartHide(prefab);

				});

		}
	}

	IEnumerator HideChat(GameObject go)
	{
		yield return new WaitForSeconds(5.0f);
		// The icons are destroyed but the bubble itself is only deactivated, so createChat can
		// show it again.
		NGUITools.DestroyChildren(go.transform.Find("expressContent"));
		go.SetActive(false);

	}
	
	private void ShowChatExpress(Font _font,Transform ExpressCpntent, UILabel uiLabel, string Str, int _lineWidth = 320, int _iconWidth = 60,
	                            int _fontSize = 19, int iconOffSetX = 30, int iconOffSetY = 12, float scale = 0.8f, string _space = "   ")
	{
              

		// ChatString returns the label text and, for each icon, its id, line and x offset,
		// computed from the line width, icon width, font size and spacer given here.
		ICON_POS result = ChatString.parseStringToFinish(_font, Str, _lineWidth, _iconWidth, _fontSize, _space);
		uiLabel.text = result.labelStr;
		
		if(faceIdTexDic==null)
			return;

		for(int i=0; i<result.lsIconPos.Count ; i++)
		{
			List<Texture> tex;
			faceIdTexDic.TryGetValue((int)result.lsIconPos[i].id, out tex);
			if(tex!=null)
			{
				GameObject face = new GameObject("faceItem");
				
				face.AddComponent<UITexture>();
				face.transform.parent = ExpressCpntent;
				face.transform.localPosition = new Vector3(result.lsIconPos[i].offset + iconOffSetX, -(int)(result.lsIconPos[i].line*32 + iconOffSetY),0);
				face.transform.localScale = Vector3.one*scale;
				face.gameObject.SetActive(true);
				face.GetComponent<UITexture>().depth = 4;
				
				ChatFace faceObj = face.gameObject.AddComponent<ChatFace>();
				List<Texture> lsTex = tex;
				// The same id as the previous icon advances the frame through PicIndex; otherwise
				// picIndex resets to 0. curFaceId carries over between messages.
				faceObj.SetPic(((int)result.lsIconPos[i].id), lsTex, (int)result.lsIconPos[i].id == curFaceId ? PicIndex() : (picIndex = 0));
				face.GetComponent<UITexture>().MakePixelPerfect();
				curFaceId = (int)result.lsIconPos[i].id;
			}
		}
	}
	
	void OnDestroy()
	{
		dicGoChat.Clear();
	}

	private void StartHide(GameObject go)
	{
		Coroutine old;
		if(dicHide.TryGetValue(go, out old) && old != null)
			StopCoroutine(old);
		dicHide[go] = StartCoroutine(HideChat(go));
	}

	/// <summary>
	/// Steps the frame from 0 to 1 to 2 and back to 0; from the initial value 1, the first call
	/// returns 2.
	/// </summary>
	private int PicIndex()
	{
		picIndex++;
		if(picIndex > 2)
			picIndex = 0;
		return picIndex;
	}
}
