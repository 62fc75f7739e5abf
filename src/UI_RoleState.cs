/*
 * Runs a timed effect alongside a camera shake. Init starts the shake for ShakeTime and runs
 * showBG: with ShakeTime 2, BG appears at 1 second, starts tweening to alpha 0 at 7 seconds, and
 * the object destroys itself when that tween finishes.
 */
using UnityEngine;
using System.Collections;
using Common;

public class UI_RoleState : MonoBehaviour {

	public enum state{
		zd,
	}

	public struct RoleStateStruct{
		public state _state;
		public float ShakeTime;
	}

	RoleStateStruct rss = new RoleStateStruct();

	public void Init(RoleStateStruct _rss){
		rss = _rss;
		DDOLSingleton<Shake>.Instance.InitByTime(Camera.main.gameObject, rss.ShakeTime, false, 0.1f);
		StartCoroutine (showBG());
	}

	IEnumerator showBG(){
		yield return new WaitForSeconds (rss.ShakeTime / 2);
		transform.Find("BG").gameObject.SetActive (true);
		yield return new WaitForSeconds (rss.ShakeTime * 3);
		TweenColor tc = transform.Find("BG").GetComponent<TweenColor> ();
		tc.to = new Color (255,255,255, 0);
		tc.style = UITweener.Style.Once;
		tc.onFinished.Add (new EventDelegate (() => {
			Destroy(gameObject);
		}));
		tc.PlayForward ();
	}
		
	void OnDestroy(){
		StopAllCoroutines ();
	}
}
