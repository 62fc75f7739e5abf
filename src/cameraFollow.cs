/*
 * Each frame after updates, eases the camera's x toward the followed transform's x, clamped to the
 * range minBound to maxBound, at a rate set by smooth. It leaves y and z alone; SetMainRole
 * chooses the transform to follow.
 */
using UnityEngine;

public class cameraFollow : MonoBehaviour {

	 Transform target;
    [SerializeField]
    private float smooth = 5.0f;
    public float maxBound = 8.5f;
    public float minBound = -8.5f;

    void LateUpdate()
    {
        float _posx = target.localPosition.x;
        if (target.position.x > maxBound)
        {
            _posx = maxBound;
        }
        else if (target.position.x < minBound)
        {
            _posx = minBound;
        }
            
        float _x = Mathf.Lerp(transform.position.x, _posx, Time.deltaTime * smooth);
        transform.position = new Vector3(_x, transform.position.y, transform.position.z);
    }

    public void SetMainRole(Transform ts)
    {
        target = ts;
    }
}
