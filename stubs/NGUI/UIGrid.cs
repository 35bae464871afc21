// Stand-in for NGUI's UIGrid: lays out its active children in a column, cellHeight apart, once each time it is enabled.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	void Update()
	{
		int iIndex = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
				child.localPosition = new Vector3(0f, -iIndex++ * cellHeight, child.localPosition.z);
		}
		enabled = false;
	}
}
