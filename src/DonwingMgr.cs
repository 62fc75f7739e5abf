/*
 * Keeps at most one persistent download panel: Show creates it on first use from a Resources
 * prefab, the setters forward text and progress to it, and Hide destroys it and clears the
 * reference so the next Show builds a new one.
 */
using UnityEngine;
using Common;

public class DonwingMgr : Singleton<DonwingMgr>
{
    private UI_Downing load;

    public void Show()
    {
        if (load == null)
        {
            load = Resources.Load<UI_Downing>("Default/UI_Dowming_Panel");
            load = GameObject.Instantiate(load);
            GameObject.DontDestroyOnLoad(load.gameObject);
        }
        load.Show();
    }

    public void Hide()
    {
        if (load == null)
        {
            return;
        }
        load.Hide();
        load = null;
    }

    /// <summary>
    /// Calls made before Show or after Hide are ignored, as in the other setters.
    /// </summary>
    public void SetContent(string _content)
    {
        if (load == null)
        {
            return;
        }
        load.SetContent(_content);
    }

    public void SetTotalProgress(string _progress)
    {
        if (load == null)
        {
            return;
        }
        load.SetTotalProgress(_progress);
    }

    public void SetCurProgress(float value)
    {
        if (load == null)
        {
            return;
        }
        load.SetCurProgress(value);
    }
}
