using UnityEngine;
using System;
using Common;

/// <summary>
/// What the three friend-list rows share: the player shown (info), a click on the row that reports
/// it through SelectFunc, and the highlight set by bSelect.
/// </summary>
public class FriendItemBase : MonoBehaviour
{
    public structDefine.playerInfo info;
    public Action<structDefine.playerInfo> SelectFunc;

    protected virtual void Awake()
    {
        UIEventListener.Get(gameObject).SetHande(SelectClick);
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (t, p) => {
            transform.Find("Head/Bg").GetComponent<UITexture>().mainTexture = t;
        });
        setLabelFont(transform, Singleton<GameData>.Instance._font2);
    }

    void setLabelFont(Transform t, Font font)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            UILabel l = t.GetChild(i).GetComponent<UILabel>();
            if (l != null)
                l.trueTypeFont = font;
            setLabelFont(t.GetChild(i), font);
        }
    }

    void SelectClick(GameObject go, params object[] _params)
    {
        if (SelectFunc != null && info != null)
            SelectFunc(info);
    }

    public void bSelect(bool b)
    {
        transform.Find("Select").gameObject.SetActive(b);
    }

    /// <summary>
    /// Head by job, level, name and fight value.
    /// </summary>
    public virtual void InitData(structDefine.playerInfo pInfo)
    {
        info = pInfo;
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/fight_" + Singleton<GameData>.Instance.JobToTypeId(pInfo.job), null, (t, p) => {
            transform.Find("Head/Pic").GetComponent<UITexture>().mainTexture = t;
        });
        transform.Find("Lv/Val").GetComponent<UILabel>().text = pInfo.lv.ToString();
        transform.Find("Name").GetComponent<UILabel>().text = pInfo.name;
        transform.Find("Power/Val").GetComponent<UILabel>().text = pInfo.fightVal.ToString();
        bSelect(false);
    }
}
