/*
 * Shows one item stack offered for a pet and counts how many of it are chosen, with the count kept
 * in nowNum and shown as "chosen/owned". InitData binds the item info and fills in the icon, name
 * and effect text. Taps on the tile are passed to ClickFunc, which only fires while one more would
 * still fit. The minus button lowers the count before calling MinusClick. Callers can also change
 * the count through AddItemNum or SetNum.
 */
using System;
using Common;

public class PetFightCountItem : UnityEngine.MonoBehaviour
{
    public UITexture diPic;
    public UITexture framePic;
    public UITexture itemIconTex;
    public UILabel addExpLabel;
    public UILabel nameLabel;
    public UILabel numLabel;
    public UnityEngine.GameObject minusBtn;
    /// <summary>
    /// Null until InitData runs. Click, AddItemNum and SetNum do nothing while it is null.
    /// </summary>
    public structDefine.itemInfo info;
    public System.Action<PetFightCountItem> ClickFunc;
    public System.Action<PetFightCountItem> MinusClick;
    public short nowNum = 0;  //选择的个数

	void Awake()
    {
        // The background texture loads asynchronously, so diPic stays blank until the callback
        // runs. Both tap handlers are registered here, once per tile.
        Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/wpyyd", null, (UnityEngine.Texture t, object go) =>
        {
            diPic.mainTexture = t;
        });
        UIEventListener.Get(this.transform.gameObject).SetHande(Click);
        UIEventListener.Get(minusBtn).SetHande(MinusBtnClick);
    }

    void Click(UnityEngine.GameObject go,object[] _params)
    {
        if (ClickFunc != null)
        {
            if (info != null)
            {
                // The tap is passed on only when one more would stay within the owned count: with
                // 3 owned and nowNum at 3, 4 <= 3 fails and the tap is ignored. nowNum is not
                // changed here.
                if (nowNum + 1 <= info.itemCount.count)
                {
                    ClickFunc(this);
                }
            }
        }
    }

    public void AddItemNum()
    {
        if (info != null)
        {
            nowNum++;
            // Clamps to the owned count, so repeated calls stop at the maximum instead of
            // exceeding it.
            if (nowNum > info.itemCount.count)
            {
                nowNum = info.itemCount.count;
            }
            numLabel.text = nowNum.ToString() + "/" + info.itemCount.count;
            // Any call with info set leaves at least one chosen, so the minus button is shown.
            minusBtn.SetActive(true);
        }
    }

    void MinusBtnClick(UnityEngine.GameObject go, object[] _params)
    {
        if (MinusClick != null)
        {
            // The count drops before MinusClick runs, so the callback sees the new value. At zero
            // it floors at 0 and hides the minus button.
            nowNum--;
            if (nowNum <= 0)
            {
                nowNum = 0;
                minusBtn.SetActive(false);
            }
            MinusClick(this);
            // The label is refreshed after the callback, so it shows the count as the callback
            // left it.
            numLabel.text = nowNum.ToString() + "/" + info.itemCount.count;
        }
    }

    public void SetNum(short num)
    {
        if (info == null)
        {
            return;
        }
        nowNum = num;
        numLabel.text = nowNum.ToString() + "/" + info.itemCount.count;
        // The minus button is visible only for a positive count.
        minusBtn.SetActive(num > 0 ? true : false);
    }

	public void InitData(structDefine.itemInfo _info)
    {
        info = _info;
        itemIconTex.gameObject.SetActive(true);
        Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/itemkuang2", null, (UnityEngine.Texture t, object go) =>
        {
            framePic.mainTexture = t;
        });
        // Frame and icon textures arrive later through async callbacks. The icon path is built
        // from the item's typeId.
        Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/" + _info.itemCount.typeId, null, (UnityEngine.Texture t, object go) =>
        {
            itemIconTex.mainTexture = t;
        });
        // The effect value comes from the item description looked up by typeId and is shown after
        // a fixed prefix.
        addExpLabel.text = "出战次数+" + Singleton<GameData>.Instance._ldb.getItemDes(_info.itemCount.typeId).effect.ToString();
        nameLabel.text = Singleton<GameData>.Instance._ldb.getItemDes(_info.itemCount.typeId).itemName;
        // A fresh entry starts at 0 selected, and nowNum is reset to match.
        nowNum = 0;
        numLabel.text = 0 + "/" + info.itemCount.count;
    }

}
