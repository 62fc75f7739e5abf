/*
 * Turns a tap on a left or right button, or a horizontal swipe, into a one-step rotation call on
 * RotationUI components. Each accepted input then locks further input for 0.7 seconds. The buttons
 * reach the RotationUI components under their parent object, while the drag object reaches the
 * ones under itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DragRotation : MonoBehaviour
{
    public DragButton ButtonState;
    //延时
    bool isTouch = false;

    void OnClick()
    {
        if (!isTouch)
        {
            if (ButtonState == DragButton.buttonLeft)
            {
                RotationUI[] UIArray = gameObject.transform.parent.GetComponentsInChildren<RotationUI>();
                foreach (var ui in UIArray)
                {
                    ui.OnChangeDarg(true);
                }
            }
            if (ButtonState == DragButton.buttonRight)
            {
                RotationUI[] UIArray = gameObject.transform.parent.GetComponentsInChildren<RotationUI>();
                foreach (var ui in UIArray)
                {
                    ui.OnChangeDarg(false);
                }
            }

            isTouch = true;
            StartCoroutine(waitForNextTouch());
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (ButtonState == DragButton.drag)
        {
            if (!isTouch)
            {
                // Swipes with x between -0.2 and 0.2 rotate nothing but still start the lockout.
                if(delta.x > 0.2f)
                {
                    RotationUI[] UIArray = gameObject.transform.GetComponentsInChildren<RotationUI>();
                    foreach (var ui in UIArray)
                    {
                        ui.OnChangeDarg(false);
                    }
                }
                else if (delta.x < -0.2f)
                {
                    RotationUI[] UIArray = this.GetComponentsInChildren<RotationUI>();
                    foreach (var ui in UIArray)
                    {
                        ui.OnChangeDarg(true);
                    }

                }
                isTouch = true;
                StartCoroutine(waitForNextTouch());
            }

        }
    }

    IEnumerator waitForNextTouch()
    {
        // The lockout is time based, so a second tap 0.5 seconds after the first is dropped.
        yield return new WaitForSeconds(0.7f);
        isTouch = false;
    }
}
