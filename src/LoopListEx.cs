/*
 * Recycles a fixed pool of child row objects to show a long vertical list under an NGUI scroll
 * view. Reset binds to the parent UIPanel and its UIScrollView and hooks the clip-move and drag
 * events. It also returns the panel to its default position and gathers every child into the pool,
 * marking each LoopListItem free with index -1. Each scroll event runs Refresh, which works out
 * the visible index window, frees rows outside it and gives free rows to new indices through the
 * OnItemCount and OnItemUpdate callbacks. Reset must run first, or Refresh returns at once.
 */
using UnityEngine;
using System.Linq;
/// <summary>
/// 用于长列表的复用工具
/// 使用时的限制： 
/// 1. LoopListEx必须添加到Panel自带的ScrollView下属的Clipped Panel组件下，用于在更改位置时相应裁切处理
/// 2. 只支持纵向(y轴方向)列表
/// 3. 不支持多类型重用，若需要则为多个重用列表
/// </summary>

public class LoopListEx : MonoBehaviour
{
    /// <summary>
    /// 列表数量回调
    /// </summary>
    public delegate int ItemCount();

    /// <summary>
    /// 列表内容更新回调
    /// </summary>
    public delegate void ItemUpdate(GameObject goItem, int index);

    /// <summary>
    /// 列表下拉加载新条目回调
    /// </summary>
    public delegate void ItemToEnd();

    /// <summary>
    /// 列表数量回调
    /// </summary>
	public ItemCount OnItemCount = null;

    /// <summary>
    /// 列表内容更新回调
    /// </summary>
	public ItemUpdate OnItemUpdate = null;

    /// <summary>
    /// 列表下拉加载新条目回调
    /// </summary>
	public ItemToEnd OnItemToEnd = null;

    /// <summary>
    /// 列表可视区域数量
    /// </summary>
	[HideInInspector]
    public int RowMax = 8;

    /// <summary>
    /// 列表单行高
    /// </summary>
	[HideInInspector]
    public int RowHigh = 63;

    /// <summary>
    /// 列表单行生成对象存储列表 
    /// </summary>
    private LoopListItems Rows = new LoopListItems();

    /// <summary>
    /// 默认panel,origin position, x坐标
    /// </summary>
    [HideInInspector]
	public float DefaultPanelX;
    /// <summary>
    /// 默认panel,origin position, y坐标
    /// </summary>
	[HideInInspector]
	public float DefaultPanelY;

	private UIPanel lvPanel;
	private UIScrollView scrollView;
	private const float DefaultMomentumAmount = 10f;
	private const float DefaultMomentumDeltaDiv = 1000f;

    /// <summary>
    /// 单行item相对于列表container的y轴偏移
    /// </summary>
	public int RowTopY = 0;

	/// <summary>
	/// 重置列表
	/// </summary>
	public void Reset()
	{
		// The parent must carry both the UIPanel and the UIScrollView. If either is missing,
		// GetComponent returns null and the next assignment throws.
		lvPanel = transform.parent.gameObject.GetComponent<UIPanel>();
		lvPanel.onClipMove = OnClipMove;

        scrollView = lvPanel.GetComponent<UIScrollView>();
		scrollView.DisableSpring();
		scrollView.onDragFinished = OnDragFinished;
		scrollView.onDragStarted = OnDragStarted;
		scrollView.onStoppedMoving = onStoppedMoving;
		scrollView.momentumAmount = DefaultMomentumAmount;
		scrollView.currentMomentum = Vector3.zero;

		// The panel goes back to DefaultPanelX/Y with a zero clip offset, so callers set those
		// fields before Reset, and Refresh starts again from row 0.
		lvPanel.transform.localPosition = new Vector3(DefaultPanelX, DefaultPanelY, 0);
		lvPanel.clipOffset = new Vector2(0, 0);

		Rows.Clear();
        // Every child joins the pool, active or not, and a child with no LoopListItem gets one
        // added.
        for (int i = 0; i < transform.childCount; ++i)
		{
			GameObject go = transform.GetChild(i).gameObject;
			LoopListItem item = go.GetComponent<LoopListItem>();
			if (null == item)
			{
				item = go.AddComponent<LoopListItem>();
			}
			item.index = -1;
			go.SetActive(false);
			Rows.Add(item);
		}
	}

	/// <summary>
	/// 列表拖动
	/// </summary>
	/// <param name="panel"></param>
	private void OnClipMove(UIPanel panel)
	{
		Refresh();
	}

	private void OnDragStarted()
	{
		Vector2 force = scrollView.currentMomentum;
		// Replaces the vertical momentum with the touch delta scaled down; a delta of 50 gives
		// 0.05.
		force.y = UICamera.currentTouch.delta.y / DefaultMomentumDeltaDiv;
		scrollView.currentMomentum = force;
	}

	private void onStoppedMoving()
	{

	}

	private void OnDragFinished()
	{
		Refresh();
	}

	/// <summary>
	/// 设置单行值
	/// </summary>
	/// <param name="idx"></param>
	private void setItemIdx(int idx)
	{
		for (int i = 0; i < Rows.Count; ++i)
		{
			// An index that is already shown keeps its row, so scrolling does not rebind rows that
			// stay visible.
			if (Rows[i].index == idx)
			{
				return;
			}
		}

		for (int i = 0; i < Rows.Count; ++i)
		{
			// Takes the first free row. If no row is free, this index is left undisplayed.
			if (Rows[i].index == -1)
			{
				Rows[i].index = idx;

				Vector3 rowvec = Rows[i].transform.localPosition;
				// Rows stack downward: with RowTopY 0 and RowHigh 42, index 3 sits at y = -126.
				rowvec.y = RowTopY - idx * RowHigh;
				Rows[i].transform.localPosition = rowvec;
				Rows[i].gameObject.SetActive(true);

				if (OnItemUpdate != null)
				{
					OnItemUpdate(Rows[i].gameObject, idx);
				}
				return;
			}
		}
	}

	/// <summary>
	/// 刷新列表
	/// </summary>
	public void Refresh()
	{
		if (null == lvPanel) { return; }
		if (null == scrollView) { return; }

		float itempos = 0;
		if (lvPanel.clipOffset.y != 0.0f)
			itempos = -lvPanel.clipOffset.y / (float)RowHigh;

		// Keeps one row of margin before the window and one after it, so itempos 2 with RowMax 8
		// gives rows 1 to 11.
		int show_beg = Mathf.Max((int)itempos - 1, 0);
		int show_end = (int)itempos + 1 + RowMax;

		if (OnItemCount != null)
		{

			// total_num is the last valid index, so a count of 10 gives 9.
			int total_num = OnItemCount() - 1;

			// A short list shows every row. A count of 0 gives show_end -1, and no row is bound.
			if (total_num < RowMax)
			{
				show_beg = 0;
				show_end = total_num;
			}
			else if (total_num < show_end)
			{
				// When the window runs past the end, it is clamped to the last index and
				// OnItemToEnd is raised; a window ending at 11 with 10 items clamps to 9.
				if (show_end > total_num)
				{
					show_end = total_num;
				}


				if (OnItemToEnd != null)
				{
					OnItemToEnd();
				}
			}

			if (show_end < -1)
			{
				show_end = -1;
			}

			if (show_beg > show_end)
			{
				show_beg = show_end;
			}

			// Dampening is stronger at either end of the list and lighter in the middle.
			if (show_end == total_num || show_beg == 0)
			{
				scrollView.dampenStrength = 5.0f;
			}
			else
			{
				scrollView.dampenStrength = 1.0f;
			}
		}

		for (int i = 0; i < Rows.Count; ++i)
		{
			LoopListItem item = Rows[i];
			// Rows outside the window are freed before binding, so the loop below can reuse them.
			if (item.index < show_beg || item.index > show_end)
			{
				item.index = -1;
				Rows[i].gameObject.SetActive(false);
			}
		}

		if (OnItemCount != null && show_end < OnItemCount())
		{
			for (int i = show_beg; i <= show_end; ++i)
			{
				setItemIdx(i);
			}
		}

	}

	/// <summary>
	/// 更新单行信息
	/// </summary>
	public void RefreshData()
	{
		// Runs OnItemUpdate again on every bound row without moving it, for data changes that keep
		// the same indices.
		for (int i = 0; i < Rows.Count; ++i)
		{
			if (Rows[i].index != -1 && OnItemUpdate != null)
			{
				OnItemUpdate(Rows[i].gameObject, Rows[i].index);
			}
		}
	}

	/// <summary>
	/// 获取行信息
	/// </summary>
	/// <param name="action">GameObject goItem,int index </param>
	public void GetRowDatas(ItemUpdate action)
	{
		// Hands each bound row and its index to action, skipping free rows.
		for (int i = 0; i < Rows.Count; ++i)
		{
			if (Rows[i].index != -1 )
			{
				action( Rows[i].gameObject, Rows[i].index);
			}
		}
	}
}
