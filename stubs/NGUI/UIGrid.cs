// Stand-in for NGUI's UIGrid: lays out its active children once each time it is enabled.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	void Update()
	{
		Reposition();
		enabled = false;
	}

	public void Reposition()
	{
		int iIndex = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
				continue;

			int iLine = maxPerLine > 0 ? iIndex / maxPerLine : 0;
			int iPos = maxPerLine > 0 ? iIndex % maxPerLine : iIndex;
			if (arrangement == Arrangement.Horizontal)
				child.localPosition = new Vector3(iPos * cellWidth, -iLine * cellHeight, child.localPosition.z);
			else
				child.localPosition = new Vector3(iLine * cellWidth, -iPos * cellHeight, child.localPosition.z);
			++iIndex;
		}
	}
}
