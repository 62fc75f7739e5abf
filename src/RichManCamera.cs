/*
 * Glides the camera along x toward the target given to SetTargetPos, clamped to -6.19..6.12 with y
 * and z fixed; DisabelMove cancels the glide.
 */
using UnityEngine;

public class RichManCamera : MonoBehaviour {
	private Vector3 targerPos;
	private bool move = false;

	void Update() {
		if (move) {
			float xPos = Mathf.Lerp(transform.position.x, targerPos.x, Time.deltaTime * 2);
			transform.position = new Vector3(xPos, -20, -10);
			if (transform.position.x <= -6.19f) {
				transform.position = new Vector3(-6.19f, -20, -10);
			}else if (transform.position.x >= 6.12f) {
				transform.position = new Vector3(6.12f, -20, -10);
			}
			// Also stops at either bound, because a target beyond the clamp would otherwise never
			// be reached.
			if (Mathf.Abs(transform.position.x - targerPos.x) <= 0.02f || transform.position.x == -6.19f || transform.position.x == 6.12f) {
				//停止移动
				move = false;
			}
		}
	}

	// 设置目标位置
	public void SetTargetPos(Vector3 pos) {
		targerPos = pos;
		//开始移动
		move = true;
	}
	
	// 禁用移动功能
	public void DisabelMove() {
		move = false;
	}
}
