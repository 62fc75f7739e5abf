/*
 * Points an arrow from the player toward this object's horizontal position. Show hands over the
 * arrow and turns the component on or off. While enabled, Update compares this object's x with the
 * x of the arrow's parent, which stands for the player, then places, shows and faces the arrow.
 * taskIdList is only stored here; BtnGuideRegisterMgr.RegisterArrowTarget fills it.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

public class ArrowDestination : MonoBehaviour
{
    Transform playT;
    public List<ushort> taskIdList = new List<ushort>();

    private GameObject xszyArrow;
    public void Show(bool bShow, GameObject arrow = null)
    {
        enabled = bShow;
        // Hiding with no new arrow deactivates the previous arrow before the line below drops the
        // reference to it.
        if (!bShow && arrow == null && xszyArrow != null)
            xszyArrow.SetActive(false);
        xszyArrow = arrow;

        if (xszyArrow != null)
        {
            playT = arrow.transform.parent;
            xszyArrow.SetActive(bShow);
        }
    }

    void Update()
    {
        if (xszyArrow == null)
            return;

        Vector3 destPos = transform.position;
        float curPosX = playT.position.x;

        // Example: target x 10 and player x 5 give a gap of 5, which is above 3, so the arrow
        // shows at local x 2.5 on the right; a gap of 3 or less hides it.
        if (Mathf.Abs(destPos.x - curPosX) > 3)
        {
            xszyArrow.SetActive(true);
            if (destPos.x > curPosX)
                xszyArrow.transform.localPosition = new Vector3(2.5f, 0.71f, 0);
            else
                xszyArrow.transform.localPosition = new Vector3(-2.5f, 0.71f, 0);
        }
        else
        {
            xszyArrow.SetActive(false);
        }

        if (destPos.x > curPosX)
        {
            xszyArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            xszyArrow.transform.localRotation = Quaternion.Euler(0, 180, 0);
        }


    }
}
