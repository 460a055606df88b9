// Stand-in for NGUI's UIGrid: its children are the grid's transform's children; Reposition lays
// the active ones out in one column, in child order, a cell height apart.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	private const float CellHeight = 200f;
	public UIWidget.Pivot pivot;

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			list.Add(transform.GetChild(i));
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		return transform.GetChild(index);
	}

	public void AddChild(Transform t)
	{
		t.parent = transform;
		Reposition();
	}

	// The child leaves the grid, so the children after it move down one index.
	public void RemoveChild(Transform t)
	{
		t.parent = null;
		Reposition();
	}

	public void Reposition()
	{
		int row = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf)
			{
				continue;
			}
			t.localPosition = new Vector3(0f, -row * CellHeight, 0f);
			row++;
		}
	}
}
