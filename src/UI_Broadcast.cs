/*
 * Shows system chat messages one at a time as a scrolling banner. CbSysChat queues each system
 * message and loads the banner prefab on first use. Msg starts the next queued message only after
 * the previous one is over. Update scrolls the label left and pulses the speaker icon. Hide waits
 * two seconds, resets the label, and then shows the next message or hides the banner.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using Common;

public class UI_Broadcast : DDOLSingleton<UI_Broadcast>
{
	GameObject go;
	List<string> ls_content = new List<string>();
	UILabel texLabel;
	UITexture laba;
	Vector3 v;

	float num;
	bool begin = false;
	bool over = true;

	void Awake()
	{
		Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.ts_chat, CbSysChat);
	}

	void CbSysChat(object[]param)
	{
		ChatType type = (ChatType)param[0];
		if (type != ChatType.System)
		{
			return;
		}
		string content = (string)param[1];
		ls_content.Add(content);
		// The prefab loads asynchronously, so messages that arrive before it finishes are only
		// queued; the load callback then calls Msg.
		if (go == null)
		{
			LoadRes();
		}
		else
		{
			Msg();
		}
	}

	public void Msg()
	{
		if (ls_content.Count > 0)
		{
			// over stays false while a message scrolls, so new arrivals wait in ls_content until
			// Hide sets it back.
			if (over)
			{
				over = false;
				go.SetActive(true);
				texLabel.text = COM.SliderStr(ls_content[0], "d9c297");
				ls_content.RemoveAt(0);
				begin = true;
			}
		}
	}

	void Update()
	{
		if (go != null)
		{
			num += Time.deltaTime * 10f;
			// num grows by 10 per second, so the speaker alpha follows a sine with a period of
			// about 0.63 seconds.
			laba.alpha = Mathf.Sin(num);

			if (begin)
			{
				texLabel.transform.localPosition -= new Vector3(Time.deltaTime * 100, 0, 0);
				float width = texLabel.width;
				// The message ends once the label has moved its own width plus 520 units left of
				// its start v; for example, a 300-wide label ends after 820 units, about 8.2
				// seconds at 100 units per second.
				if (v.x - texLabel.transform.localPosition.x > width + 520)
				{
					begin = false;
					StartCoroutine(Hide());
				}
			}
		}
	}

	IEnumerator Hide()
	{
		yield return new WaitForSeconds(2);
		num = 0;
		over = true;
		texLabel.transform.localPosition = v;
		if (ls_content.Count > 0)
		{
			Msg();
		}
		else
		{
			go.SetActive(false);
		}
	}

	void LoadRes()
	{
		Singleton<resLoad>.Instance.loadRes("Prefab/ui/Broadcast/UI_Broadcast", delegate(UnityEngine.Object obj)
		{
			// A second message before the first load finishes starts another load, and the later
			// callback reuses go instead of instantiating the prefab twice.
			if (go != null)
			{
				Msg();
				return;
			}
			go = UnityEngine.Object.Instantiate(obj) as GameObject;
			DontDestroyOnLoad(go.gameObject);

			go.transform.parent = GameObject.Find("DDOLGameObject").transform;
			go.transform.localScale = Vector3.one * 0.0027f;
			go.transform.localPosition = new Vector3(0,10.66f,0);

			Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/uiRoot/zjm_0033", null, delegate(Texture Texture,object p)
			{
				go.transform.Find("Bg").GetComponent<UITexture>().mainTexture = Texture;
			}
			);

			texLabel = go.transform.Find("TextContent/Label").GetComponent<UILabel>();
			texLabel.trueTypeFont = Singleton<GameData>.Instance._font2;

			Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/broadcast/zjm_xiaolaba", null, delegate(Texture Texture, object p)
			{
				go.transform.Find("Laba").GetComponent<UITexture>().mainTexture = Texture;
			}
			);

			laba = go.transform.Find("Laba").GetComponent<UITexture>();
			// v is the label's start position, used by Update to measure scroll distance and by
			// Hide to put the label back.
			v = texLabel.transform.localPosition;
			Msg();
		}
		);

	}

}
