/*
 * Turns left mouse presses and releases on scene colliders into registered callbacks, checked once
 * per frame in Update. A press first casts from UICamera.mainCamera, and hitting a layer 5 object
 * marks it as a UI press, so nothing fires. Otherwise a ray from the main camera picks a layer 0
 * collider, fires its down callback and remembers its transform, so the matching release can fire
 * that transform's up callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RayEventMgr:MonoBehaviour
{
    private bool isdrop;
    private Transform curTransform;
    /// <summary>
    /// Keeps the argument beside its callback; the argument is passed back unchanged when the
    /// callback fires.
    /// </summary>
    struct CB_INFO
    {
        public object p;
        public Action<object> cb;
        public CB_INFO(object _p ,Action<object> _cb)
        {
            p = _p;
            cb = _cb;
        }
    }

    private Dictionary<Transform,CB_INFO> dic_DownEvent = new Dictionary<Transform, CB_INFO>();
    private Dictionary<Transform,CB_INFO> dic_UpEvent = new Dictionary<Transform, CB_INFO>();

    /// <summary>
    /// The first registration for a transform wins and later ones are ignored, so to replace a
    /// callback, unregister first.
    /// </summary>
    public void RegisterDownEvent(Transform ts , object p , Action<object> cb)
    {
        if(!dic_DownEvent.ContainsKey(ts))
        {
            dic_DownEvent.Add(ts ,new CB_INFO(p,cb));
        }
    }
    public void UnRegisterDownEvent(Transform ts)
    {
        if (dic_DownEvent.ContainsKey(ts))
        {
            dic_DownEvent.Remove(ts);
        }
    }
    public void RegisterUpEvent(Transform ts, object p, Action<object> cb)
    {
        if (!dic_UpEvent.ContainsKey(ts))
        {
            dic_UpEvent.Add(ts, new CB_INFO(p, cb));
        }
    }
    public void UnRegisterUpEvent(Transform ts)
    {
        if (dic_UpEvent.ContainsKey(ts))
        {
            dic_UpEvent.Remove(ts);
        }
    }
    public void ClearDownEvent()
    {
        dic_DownEvent.Clear();
    }
    public void ClearUpEvent()
    {
        dic_UpEvent.Clear();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hitUIInfo = new RaycastHit();
            Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hitUIInfo) && hitUIInfo.transform != null )
            {
                // Layer 5 is Unity's built-in UI layer; a press there sets isdrop so the matching
                // release is swallowed too.
                if (hitUIInfo.transform.gameObject.layer == 5)
                {
                    isdrop = true;
                    return;
                }
            }
            isdrop = false;
            Ray re = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit  info;
            if (Physics.Raycast(re, out info))
            {
                if (info.transform.gameObject.layer != 0) return;
                // Stored even when the transform has no down callback, so a release can still fire
                // its up callback.
                curTransform = info.collider.transform;
                if (curTransform != null && dic_DownEvent.ContainsKey(curTransform))
                {
                    if ( dic_DownEvent[curTransform].cb != null)
                    {
                        CB_INFO cbi = dic_DownEvent[curTransform];
                        cbi.cb(cbi.p);
                    }
                }

            }
        }
        if(Input.GetMouseButtonUp(0))
        {
            // A release that ends a UI press only clears the flag, and no up callback runs.
            if (isdrop) { isdrop = false; return; }
            
          
            if(curTransform != null && dic_UpEvent.ContainsKey(curTransform) )
            {
                if( dic_UpEvent[curTransform].cb != null)
                {
                    CB_INFO cbi = dic_UpEvent[curTransform];
                    // Cleared before the call so the same press cannot fire twice; it stays set
                    // when the transform has no up callback.
                    curTransform = null;
                    cbi.cb(cbi.p);
                }
            }
        }
    }

    public Action GetDesignUpEvent(Transform ts)
    {
        if (dic_UpEvent.ContainsKey(ts))
        {
            if (dic_UpEvent[ts].cb != null)
            {
                CB_INFO cbi = dic_UpEvent[ts];
                // CB_INFO is a struct, so the lambda captures a copy and still works after the
                // transform is unregistered; the method returns null when no up callback exists.
                return () => { cbi.cb(cbi.p); };
            }
        }
       
        return null;
    }
}
