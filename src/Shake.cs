/*
 * Moves an object's local position around a remembered rest point, either for a number of frames
 * or for a duration, and puts it back at rest at the end. The Init methods store the target,
 * amplitude and rest point and pick one of four step functions for shake, which Update runs every
 * frame on this singleton. They also make sure the target carries a Shake component, but every
 * field they set belongs to the instance they are called on.
 */
using UnityEngine;
using Common;
using System;

public class Shake : DDOLSingleton<Shake>
{
    GameObject ShakeObj;
    int shakeCount = 0;
    Vector3 mCurPos = Vector3.zero;
    float deFactor = 1f;
    float shakeTime = 0f;
    //震动偏移的比例
    float radio = 0.2f;

    Action shake;

    void Update()
    {
        if (ShakeObj == null)
            return;
        if (shake != null)
        {
            shake();
        }
    }

    //根据次数震动 随机震动
    void RandomShakeByCount()
    {
        // Each frame uses up one count and offsets all three axes by the same random value in
        // [-radio, radio]; the frame that reaches zero restores the rest position.
        if (shakeCount > 0)
        {
            shakeCount--;
            float zf = UnityEngine.Random.Range(-radio, radio);
            if (shakeCount == 0)
            {
                ShakeObj.transform.localPosition = mCurPos;
            }
            else
            {
                ShakeObj.transform.localPosition = mCurPos + Vector3.one * zf;
            }
        }
    }
    //根据次数震动
    void ShakeByCount()
    {
        // Alternates between rest and rest plus radio on every axis. A count of 4 starting at rest
        // gives offset, rest, offset, and then rest on the final frame.
        if (shakeCount > 0)
        {
            shakeCount--;
            float zf = radio;
            if (shakeCount == 0)
            {
                ShakeObj.transform.localPosition = mCurPos;
            }
            else if (ShakeObj.transform.localPosition == mCurPos)
            {
                ShakeObj.transform.localPosition = mCurPos + Vector3.one * zf;
            }
            else
            {
                ShakeObj.transform.localPosition = mCurPos;
            }

        }
    }

    //根据时间震动 随机震动
    void RandomShakeByTime()
    {
        if (shakeTime > 0)
        {
            ShakeObj.transform.localPosition = mCurPos + UnityEngine.Random.insideUnitSphere * radio;
            // deFactor scales how fast the time runs out; at 1 the shake lasts about the given
            // number of seconds.
            shakeTime -= Time.deltaTime * deFactor;
        }
        else
        {
            shakeTime = 0;
            ShakeObj.transform.localPosition = mCurPos;
            // Clearing shake stops Update from calling any further steps.
            shake = null;
        }
    }

    //根据时间震动
    void ShakeByTime()
    {
        if (shakeTime > 0)
        {
            if (ShakeObj.transform.localPosition == mCurPos)
            {
                ShakeObj.transform.localPosition = mCurPos + Vector3.one * radio;
            }
            else
            {
                ShakeObj.transform.localPosition = mCurPos;
            }

            shakeTime -= Time.deltaTime * deFactor;
        }
        else
        {
            shakeTime = 0;
            ShakeObj.transform.localPosition = mCurPos;
            shake = null;
        }
    }

    /// <summary>
    /// 摇晃 通过次数
    /// </summary>
    /// <param name="obj">摇晃物体</param>
    /// <param name="count">次数</param>
    /// <param name="isRandom">是否随机</param>
    public void InitByCount(GameObject obj, int count, bool isRandom, float zf = 0.2f)
    {
        Shake sk = obj.GetComponent<Shake>();
        if (sk == null)
            sk = obj.AddComponent<Shake>();

        this.radio = zf;
        // A count shake still running on a different object is stopped first, and that object is
        // put back at rest.
        if (shakeCount > 0 && ShakeObj != null && ShakeObj != obj) { ShakeObj.transform.localPosition = mCurPos; shakeCount = 0; }
        this.ShakeObj = obj;
        // The rest point is captured only when no count shake is running, so triggering again
        // mid-shake keeps the first rest position.
        if (shakeCount == 0) mCurPos = ShakeObj.transform.localPosition;
        shakeCount = count;
        if (isRandom)
            shake = RandomShakeByCount;
        else
            shake = ShakeByCount;
    }

    /// <summary>
    /// 摇晃 通过时间
    /// </summary>
    /// <param name="obj">摇晃物体</param>
    /// <param name="time">时间</param>
    /// <param name="isRandom">是否随机</param>
    public void InitByTime(GameObject obj, float time, bool isRandom, float zf = 0.2f)
    {
        Shake sk = obj.GetComponent<Shake>();
        if (sk == null)
            sk = obj.AddComponent<Shake>();

        this.radio = zf;
        if (shakeCount > 0 && ShakeObj != null && ShakeObj != obj) { ShakeObj.transform.localPosition = mCurPos; shakeCount = 0; }
        this.ShakeObj = obj;
        // The rest point is always recaptured here, so a call made while this object is offset
        // takes that offset position as rest.
        mCurPos = ShakeObj.transform.localPosition;
        this.shakeTime = time;
        if (isRandom)
            shake = RandomShakeByTime;
        else
            shake = ShakeByTime;

    }

}
