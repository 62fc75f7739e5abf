/*
 * Fills a scroll view with a 40-cell bag grid each time it is enabled and destroys the cells when
 * it is disabled, so every enable rebuilds from the current role items. Cells share the panel's
 * two callbacks. These must be set before enabling, because they are copied into each cell at that
 * moment. BeClickItem keeps the minus button on the clicked cell only.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BackbagPanel : MonoBehaviour
{
    public BackbagItem item;
    public UIPanel scrollView;
    public System.Action<BackbagItem> ItemClickFunc;
    public System.Action<BackbagItem> MinusBtnClickFunc;
    private List<BackbagItem> bitemList = new List<BackbagItem>();

    void OnEnable()
    {

        Dictionary<UInt16, structDefine.itemInfo> dItem = Common.Singleton<GameData>.Instance._roleInfo.dItem;
        foreach (KeyValuePair<UInt16, structDefine.itemInfo> keyValuePair in dItem)
        {
            // Items whose type matches the configured send-mail item are left out, as are items
            // that checkInBag rejects.
            if (keyValuePair.Value.itemCount.typeId == Common.Singleton<GameData>.Instance._ldb.getConfigInfo().sendMailItemNeedItem)
                continue;
            if (Common.Singleton<GameData>.Instance.checkInBag(keyValuePair.Key))
            {
                BackbagItem bitem = GameObject.Instantiate(item) as BackbagItem;
                bitem.gameObject.SetActive(true);
                bitem.gameObject.name = "BackbagItem";
                bitem.transform.parent = scrollView.transform;
                // Four columns, 90 units apart, starting at (-137, 67). The fifth cell (index 4)
                // lands at (-137, -23).
                bitem.transform.localPosition = new Vector3(-137 + bitemList.Count % 4 * 90, 67 - bitemList.Count / 4 * 90, 0);
                bitem.transform.localScale = Vector3.one;
                bitem.InitData(keyValuePair.Value);
                bitem.ItemClickFunc = ItemClickFunc;
                bitem.MinusBtnClickFunc = MinusBtnClickFunc;
                bitemList.Add(bitem);
            }
        }
        // Pads with empty cells up to 40. If 40 or more real items were added, no padding cells
        // are made.
        for (int i = bitemList.Count; i < 40; i++)
        {
            BackbagItem bitem = GameObject.Instantiate(item) as BackbagItem;
            bitem.gameObject.SetActive(true);
            bitem.transform.parent = scrollView.transform;
            bitem.transform.localPosition = new Vector3(-137 + bitemList.Count % 4 * 90, 67 - bitemList.Count / 4 * 90, 0);
            bitem.transform.localScale = Vector3.one;
            bitem.InitData(null);
            bitem.ItemClickFunc = ItemClickFunc;
            bitemList.Add(bitem);
        }
    }
    public void BeClickItem(BackbagItem bitem)
    {
        for (int i = 0; i < bitemList.Count; i++)
        {
            if (bitem == bitemList[i])
            {
                bitemList[i].ShowMinusBtn(true);
            }
            else
            {
                bitemList[i].ShowMinusBtn(false);
                // Every other cell hides its minus button and resets its working count to the
                // stack size.
                bitemList[i].ResetNum();
            }
        }
    }
    public void BeClickMinusBtn(BackbagItem bitem)
    {

    }
    void OnDisable()
    {
        for (int i = 0; i < bitemList.Count; i++)
        {
            Destroy(bitemList[i].gameObject);
        }
        bitemList.Clear();
    }
}
