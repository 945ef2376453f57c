using UnityEngine;

/// <summary>
/// The recycled rows of a list: each child is a row; Refresh hands every row its list index (rows
/// of a vertical list count down from 0, as NGUI's wrap content does), past the end too, so the
/// list hides the rows it no longer fills.
/// </summary>
public class MyCustomWrapper : UIWrapContent
{
	public void Refresh()
	{
		bool vertical = minIndex < 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			int realIndex = vertical ? -i : i;
			if (onInitializeItem != null)
				onInitializeItem(transform.GetChild(i).gameObject, i, realIndex);
		}
	}

	/// <summary>Puts the rows back one item size apart from the top, showing the first rows.</summary>
	public void ResetChildPosition()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = minIndex < 0 ? new Vector3(0, -i * itemSize, 0) : new Vector3(i * itemSize, 0, 0);
	}
}
