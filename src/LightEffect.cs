/*
 * Sweeps a texture open horizontally, then fades it out. Scale x grows from 0 by scale per second;
 * once it reaches 1, alpha drops by one per second until the object is deactivated. OnDisable
 * resets both values for the next enable.
 */
using UnityEngine;

public class LightEffect : MonoBehaviour {
    public UITexture pic;
    /// <summary>
    /// 横向展开速度
    /// </summary>
    public float scale = 1;
    float saclex;
    float alpha = 1;

    void OnEnable() {
        pic.transform.localScale = new Vector3(0, 1, 1);
        pic.alpha = 1;
    }
    void Update() {
        saclex += Time.deltaTime * scale;
        if (saclex >= 1) {
            saclex = 1;
            SetAlpha();
        }
        pic.transform.localScale = new Vector3(saclex, 1, 1);
    }
    //展开后渐隐;
    void SetAlpha() {
        alpha -= Time.deltaTime;
        pic.alpha = alpha;
        if (alpha <= 0) {
            pic.gameObject.SetActive(false);
        }
    }
    void OnDisable() {
        saclex = 0;
        alpha = 1;
    }
}
