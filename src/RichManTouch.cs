/*
 * Pans the attached camera along x while the left button is held, following the pointer's
 * world-space shift between physics steps and clamping to -6.19..6.12; steps whose pointer ray
 * hits a layer 5 collider are skipped.
 */
using UnityEngine;

public class RichManTouch : MonoBehaviour {
	private Camera mainCa;
	/// <summary>
	/// Vector3.one means no previous pointer position; release resets it so each press starts
	/// fresh.
	/// </summary>
	private Vector3 touchPos = Vector3.one;
	private Vector3 leavePos;
	private bool canDrag = true;

	void Awake() {
		mainCa = gameObject.GetComponent<Camera>();
	}

	// 拖动盘面地图
	void FixedUpdate() {
		if (!canDrag) {
			return;
		}
		if (Input.GetMouseButton(0)) {
			// 如果鼠标点击到了格子上则不能拖动
			RaycastHit hit;
			Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)) {
				if (hit.transform != null) {
					if (hit.collider.gameObject.layer == 5) {
						return;
					}
				} 
			}
			if (touchPos == mainCa.ScreenToWorldPoint(Input.mousePosition)) {
				return;
			}
			// 禁用摄像机移动到目标位置的功能
			mainCa.GetComponent<RichManCamera>().DisabelMove();
			if (touchPos == Vector3.one) {
				touchPos = mainCa.ScreenToWorldPoint(Input.mousePosition);
			}
			leavePos = mainCa.ScreenToWorldPoint(Input.mousePosition);
			// Moving opposite the pointer delta keeps the grabbed point under it: a +0.5 x shift
			// moves the camera -0.5.
			mainCa.transform.position -= new Vector3(leavePos.x - touchPos.x, 0, 0);
			if (mainCa.transform.position.x <= -6.19f) {
				mainCa.transform.position = new Vector3(-6.19f, -20, -10);
			}else if (mainCa.transform.position.x >= 6.12f) {
				mainCa.transform.position = new Vector3(6.12f, -20, -10);
			}
			touchPos = mainCa.ScreenToWorldPoint(Input.mousePosition);
		}else {
			touchPos = Vector3.one;
		}
	}
	
	public void CanDragCamera(bool _canDrag) {
		canDrag = _canDrag;
	}
}
