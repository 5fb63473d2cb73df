using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scroll list filled from a list of data items: one cell an item, cloned from a cell prefab
/// under the scroll content and handed, with its item, to the callback set by howToUseCellData.
/// The vertical, horizontal and grid pools differ only in the way they scroll.
/// </summary>
public abstract class BasePoolGroup : MonoBehaviour
{
	public delegate void CellDataDelegate(GameObject go, object data);

	public delegate GameObject CellPrefabDelegate(int index);

	public delegate Vector2 CellSizeDelegate(int index);

	/// <summary>
	/// The scroll view whose content holds the cells; when unset, the ScrollRect on the pool's own
	/// object, and without one the pool's own transform holds them.
	/// </summary>
	[SerializeField]
	protected ScrollRect m_ScrollRect;

	/// <summary>
	/// The cell prefabs: the first serves every item unless howToUseCellPrefab picks another. A
	/// prefab kept inside the pool's own hierarchy is a template and is hidden on Awake.
	/// </summary>
	[SerializeField]
	protected GameObject[] m_CellPrefabs;

	CellDataDelegate cellDataCallback;
	CellPrefabDelegate cellPrefabCallback;
	CellSizeDelegate cellSizeCallback;

	readonly List<object> items = new List<object>();
	readonly List<GameObject> cells = new List<GameObject>();
	/// <summary>The prefab each cell was cloned from, so that a cell is reused only for an item of the same prefab.</summary>
	readonly List<GameObject> cellSources = new List<GameObject>();

	void Awake()
	{
		if (m_CellPrefabs == null)
		{
			return;
		}
		foreach (GameObject prefab in m_CellPrefabs)
		{
			if (prefab != null && prefab.transform.IsChildOf(transform))
			{
				prefab.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets how a cell shows its item: func(cell, item) is called for each cell that setAdapter
	/// binds, newly cloned or reused.
	/// </summary>
	public void howToUseCellData(CellDataDelegate func)
	{
		cellDataCallback = func;
	}

	/// <summary>
	/// Sets which prefab the item at an index is cloned from, for lists of more than one kind of
	/// cell (usually one of getCellPrefab).
	/// </summary>
	public void howToUseCellPrefab(CellPrefabDelegate func)
	{
		cellPrefabCallback = func;
	}

	/// <summary>
	/// Sets the size of the cell of the item at an index; the cell's RectTransform takes it before
	/// the cell is bound.
	/// </summary>
	public void howToUseCellSize(CellSizeDelegate func)
	{
		cellSizeCallback = func;
	}

	/// <summary>The cell prefab at that index of the inspector's list.</summary>
	public GameObject getCellPrefab(int index)
	{
		return m_CellPrefabs[index];
	}

	/// <summary>The item at that index of the list last set.</summary>
	public object getCellData(int index)
	{
		return items[index];
	}

	/// <summary>
	/// Shows the items, one cell an item, in their order; the pool keeps its own copy of the list.
	/// Without isAppend the cells already built are bound again to the new items in their order,
	/// more are cloned or the extra ones removed; with force (or isRefresh, as some callers name
	/// it) every cell is cloned afresh from its prefab instead. isAppend keeps the cells shown and
	/// adds the items after them. toFirst scrolls back to the first item.
	/// </summary>
	public void setAdapter(List<object> adapter, bool toFirst = true, bool isAppend = false, bool force = false, bool isRefresh = false)
	{
		if (!isAppend)
		{
			items.Clear();
		}
		items.AddRange(adapter);
		int first = isAppend ? cells.Count : 0;
		if (force || isRefresh)
		{
			removeCells(first);
		}
		for (int i = first; i < items.Count; i++)
		{
			GameObject prefab = prefabFor(i);
			if (prefab == null)
			{
				Debug.LogError(name + ": no cell prefab for item " + i);
				removeCells(i);
				break;
			}
			if (i < cells.Count && (cells[i] == null || cellSources[i] != prefab))
			{
				removeCells(i);
			}
			if (i == cells.Count)
			{
				cells.Add(Instantiate(prefab, content, false));
				cellSources.Add(prefab);
			}
			bindCell(i);
		}
		removeCells(items.Count);
		if (toFirst)
		{
			scrollToFirst();
		}
	}

	/// <summary>
	/// Scrolls so that the item at that index leads the list; an index out of range goes to the
	/// nearest end. duration and cancelIfFits are taken in the callers' form; the position is set
	/// at once either way.
	/// </summary>
	public void scrollTo(int index, float duration = 0f, bool cancelIfFits = false)
	{
		if (scrollRect == null)
		{
			return;
		}
		float share = items.Count > 1 ? Mathf.Clamp01((float)index / (items.Count - 1)) : 0f;
		setScrollShare(scrollRect, share);
	}

	public void scrollToFirst(float duration = 0f)
	{
		scrollTo(0, duration);
	}

	public void scrollToLast(float duration = 0f)
	{
		scrollTo(items.Count - 1, duration);
	}

	/// <summary>
	/// Moves the scroll view to a share of its range, 0 at the first item and 1 at the last.
	/// </summary>
	protected abstract void setScrollShare(ScrollRect scroll, float share);

	ScrollRect scrollRect
	{
		get
		{
			if (m_ScrollRect == null)
			{
				m_ScrollRect = GetComponent<ScrollRect>();
			}
			return m_ScrollRect;
		}
	}

	Transform content
	{
		get
		{
			return scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
		}
	}

	GameObject prefabFor(int index)
	{
		if (cellPrefabCallback != null)
		{
			return cellPrefabCallback(index);
		}
		return m_CellPrefabs != null && m_CellPrefabs.Length > 0 ? m_CellPrefabs[0] : null;
	}

	void bindCell(int index)
	{
		GameObject go = cells[index];
		go.SetActive(true);
		if (cellSizeCallback != null)
		{
			go.GetComponent<RectTransform>().sizeDelta = cellSizeCallback(index);
		}
		if (cellDataCallback != null)
		{
			cellDataCallback(go, items[index]);
		}
	}

	/// <summary>Hides and destroys the cells from that index on.</summary>
	void removeCells(int from)
	{
		for (int i = cells.Count - 1; i >= from; i--)
		{
			if (cells[i] != null)
			{
				cells[i].SetActive(false);
				Destroy(cells[i]);
			}
			cells.RemoveAt(i);
			cellSources.RemoveAt(i);
		}
	}
}
