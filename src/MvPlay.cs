/*
 * Plays mv.mp4 full screen with hidden controls, then invokes the callback at the end of the frame
 * after that call returns.
 */
using UnityEngine;
using System.Collections;
using System;

public class MvPlay : MonoBehaviour {
    public void PlayMv(Action _PlayFinish)
    {
        StartCoroutine(Play(_PlayFinish));
    }

    IEnumerator Play(Action callBack)
    {
        Handheld.PlayFullScreenMovie("mv.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        yield return new WaitForEndOfFrame();
        callBack();
    }

}
