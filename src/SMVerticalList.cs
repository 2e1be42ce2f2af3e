using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling list. Its cells are created through OnCreateItem on the first frame after Make.
/// </summary>
public class SMVerticalList : MonoBehaviour
{
	public delegate void OnCreateItemDelegate(GameObject itemGO, int index, SMVerticalListItem item, SMVerticalListItem lastItem);

	public OnCreateItemDelegate OnCreateItem;
	/// <summary>
	/// True once the cells have been created.
	/// </summary>
	public bool initialized;
	public UIScrollView mListScrollView;
	/// <summary>
	/// The grid that lays out the cells; it holds the cell size.
	/// </summary>
	public UIGrid mList;
	public List<SMVerticalListItem> items;

	private SMVerticalListInfo mInfo;
	private UISprite mScrollBar;
	private Dictionary<GameObject, SMVerticalListItem> mCells = new Dictionary<GameObject, SMVerticalListItem>();

	public static SMVerticalList Make(GameObject parent, MonoBehaviour owner, SMVerticalListInfo info, List<SMVerticalListItem> items, float x, float y, int depth, bool a_fitHeight, UIScrollView.Movement movement, bool a_scrollBar, bool a_clip)
	{
		GameObject go = Util.CreateGameObject("SMVerticalList", parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		SMVerticalList list = go.AddComponent<SMVerticalList>();
		list.mInfo = info;
		list.items = items;
		list.mListScrollView = go.AddComponent<UIScrollView>();
		list.mListScrollView.movement = movement;
		list.mList = Util.CreateGameObject("Contents", go).AddComponent<UIGrid>();
		bool horizontal = movement == UIScrollView.Movement.Horizontal;
		list.mList.cellWidth = horizontal ? info.CellSize : info.PortraitWidth / System.Math.Max(info.PortraitColumns, 1);
		list.mList.cellHeight = horizontal ? info.PortraitHeight : info.CellSize;
		if (a_scrollBar || info.ScrollBar != 0)
		{
			list.mScrollBar = Util.CreateSprite("ScrollBar", go, ResourceManager.LoadImage("HUD").Image);
			Util.SetSpriteInfo(list.mScrollBar, "scroll_bar", depth + 1, new Vector3(info.PortraitWidth / 2, 0, 0), Vector3.one, false);
		}
		return list;
	}

	private void Start()
	{
		Reconstruct();
		initialized = true;
	}

	private void Update()
	{
		foreach (SMVerticalListItem item in items)
		{
			item.UpdateItem();
		}
	}

	/// <summary>
	/// Destroys all cells and creates them again, calling OnCreateItem for each item.
	/// </summary>
	public void Reconstruct()
	{
		foreach (GameObject cell in mCells.Keys)
		{
			Destroy(cell);
		}
		mCells.Clear();
		bool horizontal = mListScrollView.movement == UIScrollView.Movement.Horizontal;
		int columns = System.Math.Max(mInfo.PortraitColumns, 1);
		SMVerticalListItem lastItem = null;
		for (int i = 0; i < items.Count; i++)
		{
			GameObject cell = Util.CreateGameObject("Item" + i, mList.gameObject);
			float along = i / columns * mInfo.CellSize + mInfo.CellSize / 2.0f;
			float across = (i % columns - (columns - 1) / 2.0f) * mInfo.PortraitWidth / columns;
			cell.transform.localPosition = horizontal
				? new Vector3(along - mInfo.PortraitWidth / 2, across, 0)
				: new Vector3(across, mInfo.PortraitHeight / 2 - along, 0);
			mCells.Add(cell, items[i]);
			if (OnCreateItem != null)
			{
				OnCreateItem(cell, i, items[i], lastItem);
			}
			lastItem = items[i];
		}
	}

	/// <summary>
	/// Removes the item and lays out the remaining cells again without a gap.
	/// </summary>
	public void RemoveListItem(SMVerticalListItem a_item)
	{
		if (items.Remove(a_item) && initialized)
		{
			Reconstruct();
		}
	}

	/// <summary>
	/// Returns the item of the cell that go is or lies in (such as a button in it), or null.
	/// </summary>
	public SMVerticalListItem FindListItem(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			SMVerticalListItem item;
			if (mCells.TryGetValue(t.gameObject, out item))
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Scrolls the list that owns the cell holding go, so that the cell comes to the middle of
	/// the view.
	/// </summary>
	public void CenterOn(GameObject go)
	{
		Transform cell = go.transform;
		while (cell.parent != null && cell.parent.gameObject.name != "Contents")
		{
			cell = cell.parent;
		}
		if (cell.parent == null)
		{
			return;
		}
		SMVerticalList list = cell.parent.parent.gameObject.GetComponent<SMVerticalList>();
		Vector3 pos = cell.localPosition;
		list.mList.transform.localPosition = list.mListScrollView.movement == UIScrollView.Movement.Horizontal
			? new Vector3(-pos.x, 0, 0)
			: new Vector3(0, -pos.y, 0);
	}

	public void SetScrollBarPosition(Vector3 pos)
	{
		if (mScrollBar != null)
		{
			mScrollBar.transform.localPosition = pos;
		}
	}
}
