/*
 * Shows floating damage or heal numbers over a fight object. The public ShowBlood loads the number
 * prefab and passes the new instance to CreateBlood. CreateBlood picks a sign sprite and a digit
 * prefix from the sign of hp and the BloodType, builds one sprite per digit, and parents the
 * result under a holder above the object. The private ShowBlood then records the popup in
 * bloodObjDic for that object and runs its grow-then-shrink tweens. When they finish it destroys
 * the popup, calls onend, and drops the object's entry once its list is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Blood
{
	public enum BloodType
	{
		hp,
		pugong,
		baoji
	}

	/// <summary>
	/// Popups still animating, keyed by fight object. CreateBlood nudges the ones already here
	/// before a new one is added, and an entry is removed when its last popup ends.
	/// </summary>
	private static Dictionary<FightModule.FIGHT_OBJECT, List<GameObject>> bloodObjDic = new Dictionary<FightModule.FIGHT_OBJECT, List<GameObject>>();

	public static void ShowBlood(FightModule.FIGHT_OBJECT gfo, FightModule.OnEndEvent onend, Blood.BloodType type, int hp , int atkNum , int atkCount )
	{
		Common.Singleton<resLoad>.Instance.loadRes("Prefab/fight/Blood", delegate(UnityEngine.Object obj)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(obj) as GameObject;
			gameObject.name = "loseBlood";
			Blood.CreateBlood(gameObject, gfo, onend, type, hp , atkNum , atkCount );
		});
	}

	private static void CreateBlood(GameObject blood, FightModule.FIGHT_OBJECT gfo, FightModule.OnEndEvent onend, Blood.BloodType type, int hp, int atkNum , int atkCount)
	{
		// Index of the first character of hp's text to draw. It is set to 1 for negative hp so the
		// leading '-' of the text is skipped, since the sign is drawn by the Obj sprite instead.
		int num = 0;
		// Prefix joined to each digit to form its sprite name. It stays empty for the hp type when
		// hp is not positive.
		string text = string.Empty;
		UISprite component = blood.transform.Find("Obj").GetComponent<UISprite>();
		if (hp <= 0)
		{
			if (type == Blood.BloodType.pugong)
			{
					component.spriteName = "-";
					component.GetComponent<UIWidget>().width = 34;
					component.GetComponent<UIWidget>().height = 10;
					text = string.Empty;
			}
			else if (type == Blood.BloodType.baoji)
			{
				component.spriteName = "=";
				component.GetComponent<UIWidget>().width = 47;
				component.GetComponent<UIWidget>().height = 16;
				text = "200";
				// A crit adds a copy of the sign sprite, switched to the bj sprite, resized, and
				// set 80 units to the left.
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(component.gameObject);
				gameObject.transform.SetParent(blood.transform);
				gameObject.transform.GetComponent<UISprite>().spriteName = "bj";
				gameObject.transform.GetComponent<UIWidget>().width = 134;
				gameObject.transform.GetComponent<UIWidget>().height = 56;
				gameObject.transform.localPosition = new Vector3(-80f, 0f, 0f);
			}
			if (hp < 0)
			{
				num = 1;
			}
			// With zero there is no sign character to skip, so the sign sprite is moved left to
			// sit beside the single '0'.
			if (hp == 0)
			{
				component.transform.localPosition = new Vector3(-24f, 0f, 0f);
			}
		}
		else
		{
			component.spriteName = "+";
			component.GetComponent<UIWidget>().width = 34;
			component.GetComponent<UIWidget>().height = 32;
			text = "100";
			component.transform.localPosition = new Vector3(-33f, 0f, 0f);
		}
		string text2 = hp.ToString();
		// Trace: for pugong with hp -125 the text is "-125" and num starts at 1, so digits 1, 2
		// and 5 are placed at x 33, 66 and 99. For baoji with hp -37 the sprites are "2003" and
		// "2007" at x 48 and 96.
		while (num < text2.Length)
		{
			GameObject gameObject2 = new GameObject("num");
			gameObject2.transform.SetParent(blood.transform);
			UISprite uISprite = gameObject2.AddComponent<UISprite>();
			uISprite.atlas = component.atlas;
			uISprite.spriteName = text + text2[num];
			// Type hp sizes each digit to its sprite and places it by that width.
			if (type == Blood.BloodType.pugong)
			{
				uISprite.GetComponent<UIWidget>().width = 33;
				uISprite.GetComponent<UIWidget>().height = 46;
				uISprite.transform.localPosition = new Vector3((float)(num * 33), 0f, 0f);
			}
			else if (type == Blood.BloodType.baoji)
			{
				uISprite.GetComponent<UIWidget>().width = 48;
				uISprite.GetComponent<UIWidget>().height = 68;
				uISprite.transform.localPosition = new Vector3((float)(num * 48), 0f, 0f);
			}
			else
			{
				uISprite.MakePixelPerfect();
				uISprite.transform.localPosition = new Vector3((float)(num * uISprite.width), 0f, 0f);
			}
			num++;
		}
		Vector3 zero = Vector3.zero;
		// The holder sits above the object's pivot by its spine height divided by 300; for
		// example, a height of 300 gives y 1.
		zero.y = (zero.y + gfo.sp.GetHight() / 300f);
		GameObject gameObject3 = new GameObject();
		gameObject3.name = "bloodParent";
		gameObject3.transform.parent = gfo.tf_p;
		gameObject3.transform.localPosition = zero;
		gameObject3.transform.localScale = Vector3.one;
		blood.transform.SetParent(gameObject3.transform);
		blood.transform.localPosition = Vector3.zero;
		// A scale of 0.01 is the starting size that the first scale tween grows from.
		blood.transform.localScale = Vector3.one * 0.01f;
		Common.COM.SetLayer(gameObject3.transform, "UI");
		// Before the new popup is registered, each popup already showing for this object has its
		// holder shifted 0.5 right and 0.5 up, so stacked numbers separate. The new popup is not
		// shifted.
		if (bloodObjDic.ContainsKey(gfo))
		{
			List<GameObject> list = bloodObjDic[gfo];
			for (int i = 0; i < list.Count; i++)
			{
				list[i].transform.parent.localPosition += new Vector3(0.5f, 0.5f, 0f);
			}
		}
		Blood.ShowBlood(gfo, blood, onend);
	}

	private static void ShowBlood(FightModule.FIGHT_OBJECT gfo, GameObject blood, FightModule.OnEndEvent onend)
	{
		if (bloodObjDic.ContainsKey(gfo))
		{
			bloodObjDic[gfo].Add(blood);
		}
		else
		{
			bloodObjDic.Add(gfo, new List<GameObject>
			{
				blood
			});
		}
		List<GameObject> bloodList = bloodObjDic[gfo];
		// The popup drifts to local (1,1,0) inside its holder over 1 s. Meanwhile it scales up to
		// 0.016 over 0.2 s, then down to zero over 0.8 s.
		TweenPosition.Begin(blood, 1f, new Vector3(1f, 1f, 0f));
		TweenScale twSOne = blood.AddComponent<TweenScale>();
		twSOne.from = twSOne.transform.localScale;
		twSOne.duration = 0.2f;
		twSOne.to = Vector3.one * 0.016f;
		twSOne.AddOnFinished(delegate
		{
			// The first TweenScale is removed before the second is added, so the popup holds only
			// one scale tween at a time.
			UnityEngine.Object.Destroy(twSOne);
			TweenScale twSTwo = blood.AddComponent<TweenScale>();
			twSTwo.duration = 0.8f;
			twSTwo.from = twSTwo.transform.localScale;
			twSTwo.to = Vector3.zero * 0.01f;
			twSTwo.AddOnFinished(delegate
			{
				bloodList.Remove(blood);
				// Destroying the holder destroys the popup with it. onend runs before an emptied
				// list's key is removed from bloodObjDic.
				UnityEngine.Object.Destroy(blood.transform.parent.gameObject);
				onend();
				if (bloodList.Count <= 0)
				{
					bloodObjDic.Remove(gfo);
				}
			});
			twSTwo.PlayForward();
		});
		twSOne.PlayForward();
	}
}
