/*
 * Drives a drag handle for swapping unit positions. While the mouse is held, the handle follows
 * the pointer within 150 units of the ui_change object, and a ray through it finds which unit head
 * it is over, firing TouchWho and LeaveWho once per change. On release it reports the chosen swap
 * through ChangePos. GoTouch must be called first, since Update invokes the source id and
 * callbacks it stores.
 */
using UnityEngine;
using System;
public class Fight_Pos_Control : MonoBehaviour
{
    private bool isOnPress = false;
    private Vector3 cirlePos;
    private Action<int, Fight_UI_Control.eCHANGE_POS> ChangePos;
    private Action<int> TouchWho;
    private Action<int> LeaveWho;
    private Vector3 mousePos;
    private int fromID;
    private int hitId = -1;
    private int leaveId = -1;
    void Awake()
    {
        // Centre of the circle the handle is kept within.
        cirlePos = GameObject.Find("ui_change").transform.localPosition;
    }
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            isOnPress = true;
            mousePos = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
            transform.position = mousePos;
            mousePos = transform.localPosition;
            float dis = Vector3.Distance(mousePos, cirlePos);
            // Beyond radius 150 the handle is pinned to the circle's edge along the pointer
            // direction.
            if (dis >= 150)
            {
                Vector3 v = Vector3.Normalize(mousePos - cirlePos) * 150 + cirlePos;
                transform.localPosition = v;
            }
            else
            {
                transform.localPosition = mousePos;
            }
            RaycastHit hit;
            Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(transform.position));
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.name != "head")
                {
                    return;
                }
                // The head's parent must be named by an integer unit id, or Parse throws.
                int ss = int.Parse(hit.collider.gameObject.transform.parent.name);
                if (hitId == ss)
                {
                    return;
                }
                // Hovering the source unit or the current target fires nothing.
                if (ss == fromID)
                {
                    return;
                }
                hitId = ss;
                leaveId = -1;
                TouchWho(hitId);
            }
            else
            {
                if (hitId != -1)
                {
                    // leaveId keeps LeaveWho from firing twice for the same target.
                    if (leaveId == hitId)
                    {

                        return;
                    }

                    LeaveWho(hitId);
                    leaveId = hitId;
                    hitId = -1;
                }
            }
        }
        else
        {
            if (hitId == -1)
            {
                // A release with no target cancels with ChangePos(0, 0), once per press.
                if (isOnPress)
                {
                    isOnPress = !isOnPress;
                    ChangePos(0, 0);
                }
            }
            else
            {
                if (hitId != fromID)    //相同直接取消换位
                {
                    // Ids are ordered smaller first: from 3 and hit 1 give "13", which maps to
                    // swap kind 2. Pairs other than 12, 13 and 23 report nothing.
                    string messages = fromID > hitId ? hitId.ToString() + fromID.ToString() : fromID.ToString() + hitId.ToString();
                    switch (messages)
                    {
                        case "12":
                            ChangePos(hitId, (Fight_UI_Control.eCHANGE_POS)1);
                            break;
                        case "13":
                            ChangePos(hitId, (Fight_UI_Control.eCHANGE_POS)2);
                            break;
                        case "23":
                            ChangePos(hitId, (Fight_UI_Control.eCHANGE_POS)3);
                            break;
                    }
                }
                else
                {
                    ChangePos(0, 0);
                }
                hitId = -1;
                leaveId = -1;
            }
        }
    }
    public void GoTouch(int touchId, Action<int, Fight_UI_Control.eCHANGE_POS> _ChangPos, Action<int> _TouchWho, Action<int> _LeaveWho)
    {
        fromID = touchId;
        ChangePos = _ChangPos;
        TouchWho = _TouchWho;
        LeaveWho = _LeaveWho;
    }
}
