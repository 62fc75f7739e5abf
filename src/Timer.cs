/*
 * Counts a value down from a start toward a target in fixed steps, with the coroutine running on
 * the persistent comStart host from the moment the timer is constructed.
 */
using UnityEngine;
using System.Collections;
using Common;
using System;

/// <summary>
/// 定时器类
/// </summary>
public class Timer
{
    //主要用于计时器开始计时 time-剩余要计数的时间 tarTime-终点时间 
    float time;
    float tarTime;
    float timeSpan;
    float delayTime;

    Action<float> cbUpdate;
    Action cbDone;

    public Timer(float time, float tarTime, float timeSpan, float delayTime,Action<float> cbUpdate, Action cbDone = null)
    {
        this.time = time;
        this.tarTime = tarTime;
        this.delayTime = delayTime;
        this.timeSpan = timeSpan;

        this.cbUpdate = cbUpdate;
        this.cbDone = cbDone;
        DDOLSingleton<comStart>.Instance.StartCoroutine(startTime());
    }

    IEnumerator startTime()
    {
        yield return new WaitForSeconds(delayTime);
        // After the initial delay, every timeSpan seconds subtracts one step and reports the new
        // value. From 10 toward 0 in steps of 1 this reports 9 through 0, then calls cbDone. A
        // start at or below the target calls cbDone right after the delay.
        while (time > tarTime)
        {
            yield return new WaitForSeconds(timeSpan);
            time -= timeSpan;
            if (cbUpdate != null)
                cbUpdate(time);
        }
        if (cbDone != null)
            cbDone();
    }

}
