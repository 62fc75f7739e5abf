/*
 * Swings p1 sideways on a sine wave of amplitude offx around its start position, while p2 eases
 * each frame toward a point 30 units right of p1.
 */
using UnityEngine;

public class RolePicMove : MonoBehaviour {
    public GameObject p1;
    public GameObject p2;
    public int offx = 1;
    public int Speed = 1;
    /// <summary>
    /// 跟随速度(根据left和right的差，靠近程度)
    /// </summary>
    public float folowSpeed = 1;
    Vector3 vp1;
    float x;

    void Start() {
        vp1 = p1.transform.localPosition;
    }
    void Update() {
        x += Time.deltaTime * Speed;
        p1.transform.localPosition = vp1 + new Vector3(Mathf.Sin(x) * offx, 0, 0);
        // With folowSpeed 1 the Lerp lands exactly on the target; with 0.1 it closes a tenth of
        // the gap per frame. p2's y and z are forced to 0.
        p2.transform.localPosition = new Vector3(Mathf.Lerp(p2.transform.localPosition.x, p1.transform.localPosition.x + 30, folowSpeed), 0, 0);
    }
}
