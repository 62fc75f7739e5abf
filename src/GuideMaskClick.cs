/*
 * Drives a guide overlay made of a mask that moves to a target, a pointing hand, a description
 * picture and a skip button. Awake loads the textures asynchronously and wires the click handlers.
 * A mask click replays the scale pulse, and a skip click runs JumpBtnClickFunc if it is set.
 * SetGuideLocalPos hides the hand, slides maskContent to the target and shows the hand again when
 * the slide ends.
 */
using System;
using UnityEngine;
using Common;
public class GuideMaskClick : MonoBehaviour
{
    public GameObject maskContent;
    public GameObject boxCilloder;
    public GameObject hand;
    public UITexture blackPic;
    public GameObject jumpBtn;
    public UITexture desTexture;

    public Action JumpBtnClickFunc;

    void Awake()
    {
        // Each texture is assigned in its load callback, so the picture stays blank until that
        // load completes.
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/3.9xxzc", null, (t, p) =>
            {
                blackPic.mainTexture = t;
            });

        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/xszy/zyzdi", null, (t, p) =>
            {
                transform.Find("DesTextureDi").GetComponent<UITexture>().mainTexture = t;
            });

        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/xszy/tgyd", null, (t, p) =>
            {
                jumpBtn.GetComponent<UITexture>().mainTexture = t;
            });
        

        UIEventListener.Get(boxCilloder).SetHande(MaskClick);
        UIEventListener.Get(jumpBtn).SetHande(JumBtnClick);
    }

    void MaskClick(GameObject go, object[] _params)
    {
        ScaleBlackPic();
    }

    void ScaleBlackPic()
    {
        // Tweens the black picture's scale over 0.2 seconds, using a 5x scale and a 1x scale.
        TweenScale.Begin(blackPic.gameObject, 0.2f, Vector3.one * 5, Vector3.one);
    }

    void JumBtnClick(GameObject go, object[] _params)
    {
        if (JumpBtnClickFunc != null)
            JumpBtnClickFunc();
    }

    public void SetGuideLocalPos(Vector3 targetPos)
    {
        
        ShowHand(false);
        ScaleBlackPic();

        // Each call adds its own TweenPosition, and that tween's finish callback removes it, so
        // calls made within 0.2 seconds of each other run overlapping tweens.
        TweenPosition tp = maskContent.AddComponent<TweenPosition>();
        tp.from = maskContent.transform.localPosition;
        tp.to = targetPos;
        tp.duration = 0.2f;
        tp.style = UITweener.Style.Once;
        tp.AddOnFinished(() =>
        {
            Destroy(tp);
            ShowHand(true);
        });

        tp.PlayForward();
    }

    public void SetDesTexture(string des, Vector3 pos)
    {
        // The position applies at once; the texture and its pixel-perfect size arrive only when
        // the load finishes.
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/xszy/" + des, null, (t, p) =>
            {
                desTexture.mainTexture = t;
                desTexture.MakePixelPerfect();
            });
        transform.Find("DesTextureDi").localPosition = pos;
    }

    public void ShowDesTexture(bool bShow)
    {
        transform.Find("DesTextureDi").gameObject.SetActive(bShow);
        if (bShow == false)
            desTexture.mainTexture = null;
            
    }

    public void ShowSkipGuide(bool bShow)
    {
        transform.Find("Btn").gameObject.SetActive(bShow);
    }

    public void ShowHand(bool bShow)
    {
        hand.SetActive(bShow);
    }

    public void ChangeAnim (string animName, Action cb = null)
	{
		SpinePlugin handSp = hand.transform.Find ("guideFinger").GetComponent<SpinePlugin> ();
		// The animation loops, and the Spine callback invokes cb when one is given.
		handSp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (n) => 
				{
					if(cb != null)
						cb();
				}, animName));
	}
}
