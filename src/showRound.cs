/*
 * Plays a round-number banner: it pops the label in from five times its size, fades it out, and
 * then calls the supplied finished callback.
 */
using UnityEngine;
using System;
using Common;

public class showRound : MonoBehaviour {
    private UILabel _ulb;

    /// <summary>
    /// _ulb is set in Start, so if show runs before Start has, the text is left as it was.
    /// </summary>
    void Start() {
        _ulb = transform.Find("round").GetComponent<UILabel>();
        _ulb.trueTypeFont = Singleton<GameData>.Instance._font2;
    }

    public void show(byte round, System.Action finished) {
        gameObject.SetActive(true);
        if(_ulb != null) {
            _ulb.text = round.ToString();
        }
        // Scale tween from 5 to 1 over 0.1 s. When it ends, ed1 starts a 1 s fade from 1 to 0
        // after a 0.3 s delay.
        TweenScale ts = TweenScale.Begin(gameObject, 0.1f, new Vector3(5, 5, 5), Vector3.one);
        EventDelegate ed1 = new EventDelegate(() => {
            TweenAlpha ta = TweenAlpha.Begin(gameObject,1,1,0);
            EventDelegate ed2 = new EventDelegate(()=>{
                finished();
                // Restoring scale and alpha here, after finished runs, leaves the banner ready for
                // the next show.
                ts.transform.localScale = new Vector3(5, 5, 5);
                ta.value = 1;
                gameObject.SetActive(false);
            });
            ta.delay = 0.3f;
            ed2.oneShot = true;
            ta.SetOnFinished(ed2);
        });
        ed1.oneShot = true;
        ts.SetOnFinished(ed1);
    }
}
