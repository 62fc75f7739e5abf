/*
 * Shows a one-off total damage number built from the static value, and fades it out. Callers set
 * value before calling Show. After the number is built, Show clears value to zero, sets flag back
 * to true, and a coroutine on the comStart singleton fades and destroys the number. A zero value
 * shows nothing.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShowHarmValue
{
	/// <summary>
	/// The number to show next. It is reset to 0 once a display is built, and a zero value makes
	/// Show do nothing.
	/// </summary>
	public static int value;
	public static bool flag = true;

	public static void Show()
	{
		if (ShowHarmValue.value == 0)
		{
			return;
		}
		Common.Singleton<resLoad>.Instance.loadRes("Prefab/fight/HramCount", delegate(UnityEngine.Object go)
		{
			// This is checked again inside the callback, because an earlier Show's callback may
			// already have shown and cleared the value.
			if (ShowHarmValue.value == 0)
			{
				return;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(go) as GameObject;
			// The instance is not parented, so these local values act as world placement: high up
			// and scaled down by 360.
			gameObject.transform.localPosition = new Vector3(0f, 9.55f, 0f);
			gameObject.transform.localScale = Vector3.one / 360f;
			int i = 1;
			string text = ShowHarmValue.value.ToString();
			Transform transform = gameObject.transform.Find("Grid");
			// The "sp" child is a template; it is cloned once per digit into Grid, and each clone
			// is activated.
			Transform transform2 = gameObject.transform.Find("sp");
			int num = 0;
			// The loop starts at index 1, so the first character of the text is left out. For
			// example, a value of -56 gives the text "-56", producing sprites "2005" and "2006" at
			// x 0 and 34.
			while (i < text.Length)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(transform2.gameObject);
				gameObject2.SetActive(true);
				gameObject2.transform.SetParent(transform);
				gameObject2.transform.localScale = Vector3.one;
				gameObject2.GetComponent<UISprite>().spriteName = "200" + text[i];
				gameObject2.transform.localPosition = new Vector3((float)(num * 34), 0f, 0f);
				num++;
				i++;
			}
			ShowHarmValue.value = 0;
			ShowHarmValue.flag = true;
			Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(ShowHarmValue._destroy(gameObject));
		});
	}

	private static IEnumerator _destroy(GameObject go)
	{
		// The number is held for 0.6 s, fades to alpha 0 over 0.6 s, and is destroyed after that
		// wait, about 1.2 s in total.
		yield return new WaitForSeconds(0.6f);
		TweenAlpha.Begin(go, 0.6f, 0f);
		yield return new WaitForSeconds(0.6f);
		UnityEngine.Object.Destroy(go);
		yield break;
	}
}
