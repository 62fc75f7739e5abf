/*
 * One experience-item tile whose chosen count can move between 0 and the amount the player owns.
 * InitPic shows a grey placeholder with no item bound, which blocks clicks and counting. InitData
 * binds a bag item and resets the count to 0. A tile click only asks ClickFunc when one more would
 * still fit, while AddItemNum and SetNum change the count itself. The minus button lowers the
 * count by one and reports it through MinusClick.
 */
using UnityEngine;
using System;
using Common;
using dataDefine;
using structDefine;

public class PetExpItem : MonoBehaviour
{
    public UITexture diPic;
    public UITexture framePic;
    public UITexture itemIconTex;
    public UISprite itemIconSp;
    public UILabel addExpLabel;
    public UILabel nameLabel;
    public UILabel numLabel;
    public GameObject minusBtn;

    public itemInfo info;
    public Action<PetExpItem> ClickFunc;
    public Action<PetExpItem> MinusClick;
    public short nowNum;

    void Awake()
    {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, (Texture t, object go) =>
            {
                diPic.mainTexture = t;
            });
        UIEventListener.Get(this.transform.gameObject).SetHande(Click);
        UIEventListener.Get(minusBtn).SetHande(MinusBtnClick);
    }

    private void Click(GameObject go, params object[] _params)
    {
        // The tile never raises its own count; it only notifies ClickFunc. With 3 owned and nowNum
        // at 3, the click is ignored.
        if (ClickFunc != null && info != null && nowNum + 1 <= info.itemCount.count)
        {
            ClickFunc(this);
        }
    }

    public void AddItemNum()
    {
        if (info != null)
        {
            // Increments, then clamps to the owned amount, so repeated calls stop at the maximum.
            nowNum++;
            if (nowNum > info.itemCount.count)
            {
                nowNum = info.itemCount.count;
            }
            numLabel.text = nowNum + "/" + info.itemCount.count;
			minusBtn.SetActive(true);
        }
    }

	void MinusBtnClick(GameObject go, params object[] _params)
	{
		if (MinusClick != null)
		{
			// The count drops before MinusClick runs, so the callback sees the new value; at 0 the
			// button hides. With no MinusClick set, nothing changes.
			nowNum--;
			if (nowNum <= 0)
			{
				nowNum = 0;
				minusBtn.SetActive(false);
			}
			MinusClick(this);
			numLabel.text = nowNum + "/" + info.itemCount.count;
		}
	}

    public void SetNum(short num)
    {
        if (info == null)
            return;
        nowNum = num;
        numLabel.text = nowNum + "/" + info.itemCount.count;
        // The minus button is shown only when the count is positive.
        minusBtn.SetActive(num > 0);

    }

    public void InitPic(ushort typeId)
    {
        // The placeholder uses the item's sprite named with the type id plus "_gray".
        itemIconSp.spriteName = typeId + "_gray";
        addExpLabel.text = "经验+" + Singleton<GameData>.Instance._ldb.getItemDes(typeId).effect;
        nameLabel.text = Singleton<GameData>.Instance._ldb.getItemDes(typeId).itemName;
        itemIconTex.gameObject.SetActive(false);
        itemIconSp.gameObject.SetActive(true);
        // Clearing info makes Click, AddItemNum and SetNum do nothing until InitData binds a real
        // item.
        info = null;
        nowNum = 0;
        minusBtn.SetActive(false);
    }

    public void InitData(itemInfo _info)
    {
        info = _info;

        itemIconTex.gameObject.SetActive(true);
        itemIconSp.gameObject.SetActive(false);
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", null, (Texture t, object go) =>
            {
                framePic.mainTexture = t;
            });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + _info.itemCount.typeId, null, (Texture t, object go) =>
        {
            itemIconTex.mainTexture = t;
        });
        
        addExpLabel.text = "经验+" + Singleton<GameData>.Instance._ldb.getItemDes(_info.itemCount.typeId).effect;
        nameLabel.text = Singleton<GameData>.Instance._ldb.getItemDes(_info.itemCount.typeId).itemName;
		// Each rebind starts the chosen count at 0.
		nowNum = 0;
		minusBtn.SetActive(false);
		numLabel.text = 0 + "/" + info.itemCount.count;
    }

}
