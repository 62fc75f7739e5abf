/*
 * Owns one shared loading panel: the first Show loads its prefab asynchronously, instantiates it
 * and keeps it across scenes, and other calls forward to that instance and do nothing before it
 * exists.
 */
using UnityEngine;
using Common;

/// <summary>
/// Carries the mode and callback of a Show call into the load callback.
/// </summary>
class LoadingShow
{
    public ShowLoadingType type;
    public EventDelegate.Callback cb;
}

public class LoadingMgr : Singleton<LoadingMgr>
{
    private UI_Loading load;

    public void Show(ShowLoadingType type, EventDelegate.Callback cb)
    {
        if (load == null)
        {
            LoadingShow ls = new LoadingShow();
            ls.type = type;
            ls.cb = cb;
            Singleton<resLoad>.Instance.loadResAsync<UI_Loading>("Prefab/ui/Loading/UI_Loading_Panel", ls, (UI_Loading t,object p) => 
            {
                // If two Show calls arrive before the first load finishes, each starts a load; the
                // first completion instantiates the panel and the later one only shows it with its
                // own mode and callback.
                if (load != null)
                {
                    load.Show(ls.type, ls.cb);
                    return;
                }
                load = t;
                load = GameObject.Instantiate(load);
                GameObject.DontDestroyOnLoad(load.gameObject);
                load.Show(ls.type, ls.cb);
                load.transform.localPosition = new Vector3(0,10,0);
            });
        }
        else
        {
            load.Show(type, cb);
        }
    }

    public void Hide(ShowLoadingType type, EventDelegate.Callback cb = null)
    {
        if (load == null)
        {
            // Logs only for EFF_RAIN; other modes return silently.
            if (type == ShowLoadingType.EFF_RAIN)
            {
                Debug.Log("ShowEFF_RAIN竟然没有加载成功就走到loaded方法了");
            }
           
            return;
        }
        load.Hide(type, cb);
    }

    /// <summary>
    /// Only deactivates the panel; load stays set, so the next Show reuses it.
    /// </summary>
    public void Destroy()
    {
        if (load == null)
        {
            return;
        }
        load.HideAllPanel();
    }

    public void SetProgress(float value)
    {
        if (load == null)
        {
            return;
        }
        load.SetProgress(value);
    }

    public void SetBg(string bgName = null)
    {
        if (load == null)
        {
            return;
        }
        load.SetBG(bgName);
    }
}
