/*
 * Runs one HTTP request as a coroutine and hands the outcome to a callback. query starts send on
 * the shared comStart instance. send then waits for the WWW request to finish and calls cb once
 * with a success flag and the response text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class httpsQuery : Common.Singleton<httpsQuery>
{
    private GameObject _https;

    public httpsQuery()
    {
    }

    public void query(string url, WWWForm header, Action<bool, string> cb)
    {
        if (_https == null)
        {
            _https = new GameObject("httpQuery");
        }

        Common.comStart.Instance.StartCoroutine(send(url, header, cb));
    }

    public void destroy()
    {
        if (_https != null)
        {
            UnityEngine.Object.Destroy(_https);
            _https = null;
        }
    }

    IEnumerator send(string url, WWWForm header, Action<bool, string> cb)
    {
        using (var www = new WWW(url, header))
        {
            // Wait for download to complete
            while (true)
            {
                if (www.isDone) break;
                yield return www;
            }

            // A null error counts as success, and the response text is passed in both cases.
            if (www.error == null)
            {
                cb(true, www.text);
            }
            else
            {
                cb(false, www.text);
            }
        }
    }
}
