/*
 * Switches scenes through a screen component. change clears UI and guide state, adds a _BaseScreen
 * subclass T to a persistent holder, and starts loadLeave on the comStart singleton. loadLeave
 * loads the scene in Single mode and waits for it to finish. It then calls T.load, and once
 * progress reaches 1 it calls loaded, runs the finish callback, destroys the component and frees
 * unused memory.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class _BaseScreen : MonoBehaviour
{
    public abstract void load( Action<float> _position_cb);
    public abstract void loaded();

}

public class changeScreen: Common.DDOLSingleton<changeScreen>
{
    private GameObject _changeTmp;
    public T change<T>(string screenName, Action cb_changeFinished = null) where T : _BaseScreen
    {
        Common.Singleton<uiMgr>.Instance.destroy();

        GuideMgr.Instance.Clear();

        // The holder is made once and kept across loads, so T survives the Single-mode load that
        // unloads everything else.
        if (_changeTmp == null)
        {
            _changeTmp = new GameObject("changeTmp");
            GameObject.DontDestroyOnLoad(_changeTmp);
        }

        T t = _changeTmp.AddComponent<T>();

        Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine(loadLeave<T>(screenName, t, cb_changeFinished));

        // t is returned before the scene loads, so the caller can set it up before load runs.
        return t;

    }
    IEnumerator loadLeave<T>(string screenName, T t, Action cb_changeFinished) where T : _BaseScreen
    {
        AsyncOperation ao = SceneManager.LoadSceneAsync(screenName, LoadSceneMode.Single);

        while (true)
        {
            if (ao != null)
            {
                if (true == ao.isDone)
                    break;
            }
            yield return ao;
        }      
        

        t.load( delegate(float position) {            
            // Progress values below 1 do nothing. The finish callback runs after loaded and before
            // the component is destroyed.
            if(position >= 1) {
                t.loaded();                
                if(cb_changeFinished != null) {
                    cb_changeFinished();
                }                
                GameObject.Destroy(t);
                t = null;
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        });
    }
}
