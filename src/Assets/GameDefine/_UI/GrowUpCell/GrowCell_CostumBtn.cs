/*
 * Tints the serialized sprite white when enabled and gray when disabled.
 */
using UnityEngine;

public class GrowCell_CostumBtn : MonoBehaviour
{
	[SerializeField]
	private UISprite Img;

	public void SetEnable(bool _bEnable)
	{
		Img.color = (_bEnable) ? Color.white : Color.gray;
	}
}
