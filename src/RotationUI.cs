/*
 * Each frame, compares this object's local position with three anchor transforms to record which
 * slot it occupies and set the sibling DragRotation button state. Then, if OnChangeDarg has
 * requested a rotation, it starts position, scale and alpha tweens toward the neighbouring slot
 * and reorders draw depth. Each request flag is cleared after one use, so one call produces one
 * move.
 */
using UnityEngine;

public class RotationUI : MonoBehaviour {

    public ThisPos thePos; //表示当前所处位置

    /// <summary>
    /// Set by OnChangeDarg and consumed by OnTweenUI on the next Update.
    /// </summary>
    private bool isRight;//用于判断旋转方向
    private bool isLeft;

    /// <summary>
    /// Tween length in seconds, shared by the position, scale and alpha tweens.
    /// </summary>
    private float duration = 0.5f;
    public Transform tran0;
    public Transform tran1;
    public Transform tran2;

    void Start()
    {

    }

    void Update()
    {
        UpdateUIState();
        OnTweenUI();
    }
    //刷新UI状态，根据位置改变
    void UpdateUIState()
    {
 
        // While a tween is running the position matches no anchor, so thePos keeps the slot it
        // started from until the object lands exactly on an anchor.
        if (transform.localPosition == tran0.localPosition)
        {
            thePos = ThisPos.pos0;
            transform.GetComponent<DragRotation>().ButtonState = DragButton.none;
        }
        if (transform.localPosition == tran1.localPosition)
        {
            thePos = ThisPos.pos1;
            transform.GetComponent<DragRotation>().ButtonState = DragButton.buttonLeft;
        }
        if (transform.localPosition == tran2.localPosition)
        {
            thePos = ThisPos.pos2;
            transform.GetComponent<DragRotation>().ButtonState = DragButton.buttonRight;
        }

    }
    void OnTweenUI()
    {
        // Left rotation cycles slots pos0→pos2, pos1→pos0, pos2→pos1.
        if (isLeft)
        {
            if (thePos == ThisPos.pos0)
            {
                TransformChange(transform, tran2);
                ScaleformChange(transform, tran2);
                AlphaformChange(transform, tran2);
                // Depth changes at once, before the move finishes. The slot pos0 target gets 8,
                // pos2 gets 6 and pos1 gets 4. The "Finish" child always sits one above its
                // parent.
                transform.GetComponent<UITexture>().depth = 6;
                // Requires a child named "Finish" that has a UITexture.
                transform.Find("Finish").GetComponent<UITexture>().depth = 7;
            }
            if (thePos == ThisPos.pos1)
            {
                TransformChange(transform, tran0);
                ScaleformChange(transform, tran0);
                AlphaformChange(transform, tran0);
                transform.GetComponent<UITexture>().depth = 8;
                transform.Find("Finish").GetComponent<UITexture>().depth = 9;
            }
            if (thePos == ThisPos.pos2)
            {
                TransformChange(transform, tran1);
                ScaleformChange(transform, tran1);
                AlphaformChange(transform, tran1);
                transform.GetComponent<UITexture>().depth = 4;
                transform.Find("Finish").GetComponent<UITexture>().depth = 5;
            }
            isLeft = false;
        }
        // Right rotation is the reverse cycle: pos0→pos1, pos1→pos2, pos2→pos0.
        if (isRight)
        {
            if (thePos == ThisPos.pos0)
            {
                TransformChange(transform, tran1);
                ScaleformChange(transform, tran1);
                AlphaformChange(transform, tran1);
                transform.GetComponent<UITexture>().depth = 6;
                transform.Find("Finish").GetComponent<UITexture>().depth = 7;
            }
            if (thePos == ThisPos.pos1)
            {
                TransformChange(transform, tran2);
                ScaleformChange(transform, tran2);
                AlphaformChange(transform, tran2);
                transform.GetComponent<UITexture>().depth = 4;
                transform.Find("Finish").GetComponent<UITexture>().depth = 5;
            }
            if (thePos == ThisPos.pos2)
            {
                TransformChange(transform, tran0);
                ScaleformChange(transform, tran0);
                AlphaformChange(transform, tran0);
                transform.GetComponent<UITexture>().depth = 8;
                transform.Find("Finish").GetComponent<UITexture>().depth = 9;
            }
            isRight = false;
        }
    }
    void TransformChange(Transform tranformForm, Transform tranformTo)
    {
        // The target is the anchor's local position. The start is overwritten with the source
        // transform's position, which every caller passes as this object.
        TweenPosition tween = TweenPosition.Begin(this.gameObject, duration, tranformTo.localPosition);
        tween.from = tranformForm.localPosition;
        tween.eventReceiver = this.gameObject;
    }
    void ScaleformChange(Transform tranformForm, Transform tranformTo)
    {
        TweenScale tween = TweenScale.Begin(this.gameObject, duration, tranformTo.localScale);
        tween.from = tranformForm.localScale;
        tween.eventReceiver = this.gameObject;
    }
    void AlphaformChange(Transform tranformForm, Transform tranformTo)
    {
        // The alpha target and start are read from UITexture components, so both the anchor and
        // this object need one.
        TweenAlpha tween = TweenAlpha.Begin(this.gameObject, duration, tranformTo.GetComponent<UITexture>().alpha);
        tween.from = tranformForm.GetComponent<UITexture>().alpha;
        tween.eventReceiver = this.gameObject;
    }

    /// <summary>
    /// The Left argument picks the rotation direction. The flag is only set here, and the tween
    /// begins on the next frame.
    /// </summary>
    public void OnChangeDarg(bool Left)
    {
        if (Left)
        {
            isLeft = true;
        }
        else
        {
            isRight = true;
        }
    }
}
