/*
 * Shows the role's bag items and fashion items in two scrollable grids of pre-built cells, 40 and
 * 20, filling each cell from GameData's item dictionary by slot index. Init builds the cells once
 * from a template and does a full fill through getItem. The cb methods then update single cells as
 * items change, mapping a slot to a cell by subtracting the page's starting index. During the
 * fill, up to two weapons of the role's job are registered as guide buttons.
 */
using UnityEngine;
using System.Collections;
using dataDefine;
using Common;
using structDefine;

public class Backpack_Panel : MonoBehaviour {

    const int CellMax = 40;
    const int FashionMax = 20;
	
    public UIScrollView DragScroll;
	public UI_RoleInfo_Panel		urp;
    /// <summary>
    /// Set by Init; until then the cb callbacks return without touching cells.
    /// </summary>
    public bool InitState;

	/// <summary>
	/// Cell transforms indexed by slot minus the page's starting index; they are filled only when
	/// Init creates the cells.
	/// </summary>
	Transform[] BackPackItems = new Transform[CellMax];
	Transform[] FashionItems = new Transform[FashionMax];

    //初始化函数
    public void Init(UI_RoleInfo_Panel _urp, bool flag)
    {
        InitState = true;
        // A second Init with flag false only sets InitState and returns, with no rebuild or
        // refresh.
        if (flag == false && urp != null)
            return;
		urp = _urp;
        DragScroll = transform.Find("Backpack").GetComponent<UIScrollView>();

        GameObject item = transform.Find("Item").gameObject;
        transform.Find("Backpack").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        GameObject BackGrid = transform.Find("Backpack/Grid/Page0").gameObject;
        GameObject FashionGrid = transform.Find("Backpack/Grid/Page1").gameObject;
		// Cells are created only when the page has no children, so repeated Init calls do not
		// duplicate them.
		if (BackGrid.transform.childCount == 0)
		{
			// Lays out four columns 86 apart and rows 83 apart; cell 5 is column 1, row 1, at
			// (-29, 70).
			for (int i = 0; i < CellMax; ++i)
			{
				GameObject it = NGUITools.AddChild(BackGrid, item);
				it.transform.localPosition = new Vector3(-115 + (i % 4) * 86, 153 - ((int)i / 4) * 83, 0);
				it.name = i.ToString();
				it.SetActive(true);
				BackPackItems[i] = it.transform;
			}
		}
		if (FashionGrid.transform.childCount == 0)
		{
			for (int i = 0; i < FashionMax; ++i)
			{
				GameObject it = NGUITools.AddChild(FashionGrid, item);
				it.transform.localPosition = new Vector3(-115 + (i % 4) * 86, 153 - ((int)i / 4) * 83, 0);
				it.name = i.ToString();
				it.SetActive(true);
				FashionItems[i] = it.transform;
			}
		}
		Refresh();
    }

    public void resetPostion()
    {
        // Resetting is deferred to the next frame through a coroutine instead of running
        // immediately.
        StartCoroutine(_resetPostion());
    }

    IEnumerator _resetPostion()
    {
        yield return null;
        DragScroll.ResetPosition();
    }

	public void Refresh()
	{
		getItem();
	}

	void getItem()
	{
        int IntensifyEquipCount = 0;
		// i counts cells while index walks bag slots from bagIndexBegin; the loop stops at the
		// 40th cell even if maxBagCount is larger.
		int i = 0;
        int j = 0;
		for (ushort index = Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin;
			index < Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin + Singleton<GameData>.Instance._ldb.getConfigInfo().maxBagCount;
			index++,i++)
		{
			if (i >= BackPackItems.Length)
				break;

			UI_CellInfo cell = BackPackItems[i].GetComponent<UI_CellInfo>();
            if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(index))
            {
                cell.SetActorItemInfo(Singleton<GameData>.Instance._roleInfo.dItem[index]);
                cell.SetCellType(UI_CellInfo.CellInfoPanelType.BackPack);

                if (Singleton<GameData>.Instance._roleInfo.dItem[index].isEquip)
                {
                    equipInfo equipitem = ((equipInfo)Singleton<GameData>.Instance._roleInfo.dItem[index]);  
                    // IntensifyEquipCount caps guide registration at two weapons of the role's
                    // job, each registered once with a level below 10 or exactly 10.
                    if (IntensifyEquipCount < 2 && equipitem.iType == ITEMTYPE.itWEAPON
                        && equipitem.job == Singleton<GameData>.Instance._roleInfo.job)
                    {                    
                        if (equipitem.slot > 39)
                            GuideMgr.Instance.ClearInit();
                        if (equipitem.lv < 10)
                        {                         
                            BtnGuideRegisterMgr.Instance.Register(cell.gameObject, "10004,2");
                            IntensifyEquipCount++;
                        }
                        else if (equipitem.lv == 10)
                        {
                            BtnGuideRegisterMgr.Instance.Register(cell.gameObject, "10024,2");
                            IntensifyEquipCount++;
                        }
                    }        
                }
            }
            else
            {
                // Empty slots are cleared so a cell does not keep showing an item that has left.
                cell.SetActorItemInfo(null);
            }
		}
		for (ushort index = Singleton<GameData>.Instance._ldb.getConfigInfo().fashionIndexBegin;
			index < Singleton<GameData>.Instance._ldb.getConfigInfo().fashionMaxCount;
			index++, j++)
		{
			if (j >= FashionItems.Length)
				break;
			UI_CellInfo cell = FashionItems[j].GetComponent<UI_CellInfo>();
			if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(index))
			{
				cell.SetActorItemInfo(Singleton<GameData>.Instance._roleInfo.dItem[index]);
                cell.SetCellType(UI_CellInfo.CellInfoPanelType.BackPack);
			}
			else
			{
				cell.SetActorItemInfo(null);
			}
			
		}
	}

    public void cbItemCount(ushort index)
    {
        // i can be computed before the InitState check because it is only used after that check.
        int i = index - Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin;
        if (InitState == false)
            return;
		//有新物体的时候调用
        if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(index) == false)
        {
            BackPackItems[i].GetComponent<UI_CellInfo>().SetActorItemInfo(null);
        }
        else
        {
            // An empty callback is passed on this single-cell path, unlike the full fill in
            // getItem.
            BackPackItems[i].GetComponent<UI_CellInfo>().SetActorItemInfo(Singleton<GameData>.Instance._roleInfo.dItem[index], ()=>{});
        }
    }

	public void cbFashionCount(ushort index)
	{
		int i = index - Singleton<GameData>.Instance._ldb.getConfigInfo().fashionIndexBegin;
		if (InitState == false)
			return;
		//有新物体的时候调用
		if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(index) == false)
		{
			FashionItems[i].GetComponent<UI_CellInfo>().SetActorItemInfo(null);
		}
		else
		{
			FashionItems[i].GetComponent<UI_CellInfo>().SetActorItemInfo(Singleton<GameData>.Instance._roleInfo.dItem[index], () => { });
		}
	}

    public void cbItemState(ushort oldSolt, ushort newSolt)
    {
        if (InitState == false)
            return;
        //装备物体的时候调用
        if (Singleton<GameData>.Instance.checkInBag(oldSolt))
        {
            if (Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(oldSolt) == false)
            {
                BackPackItems[oldSolt - Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin].GetComponent<UI_CellInfo>().SetActorItemInfo(null);
            }
            else
            {
                BackPackItems[oldSolt - Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin].GetComponent<UI_CellInfo>().SetActorItemInfo(Singleton<GameData>.Instance._roleInfo.dItem[oldSolt], ()=>{});
            }
        }
        if (Singleton<GameData>.Instance.checkInBag(newSolt))
        {
            BackPackItems[newSolt - Singleton<GameData>.Instance._ldb.getConfigInfo().bagIndexBegin].GetComponent<UI_CellInfo>().SetActorItemInfo(Singleton<GameData>.Instance._roleInfo.dItem[newSolt], ()=>{});
        }
    }
}
