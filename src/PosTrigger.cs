/*
 * Moves a sibling named "Selected" onto this object's x/y and shows it while a collider named
 * "DragItem" overlaps this trigger, and hides it when any collider leaves. The sibling is found in
 * Start and found again in the enter and stay handlers while the reference is still null.
 */
using UnityEngine;

public class PosTrigger : MonoBehaviour
{
    Transform Selected;

    // Use this for initialization
    void Start()
    {
        Selected = transform.parent.Find("Selected");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        if (Selected == null)
        {
            Selected = transform.parent.Find("Selected");
        }
        if (collider.name == "DragItem")
        {
            // Z is forced to 0, so the marker sits at the parent's own depth whatever this
            // object's local z is.
            Selected.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
            Selected.gameObject.SetActive(true);
        }
    }

    void OnTriggerStay(Collider collider)
    {
        if (Selected == null)
        {
            Selected = transform.parent.Find("Selected");
        }
        if (collider.name == "DragItem")
        {
            Selected.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
            Selected.gameObject.SetActive(true);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (Selected != null)
        {
            // Any exiting collider hides the marker, not only DragItem.
            Selected.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        Selected = null;
    }
}
