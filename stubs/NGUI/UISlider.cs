// Stand-in for NGUI's UISlider: a value from 0 to 1; a new value runs onChange; dragging the thumb along the bar moves it.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	// the bar's length in pixels
	const float BarLength = 400f;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float fValue = Mathf.Clamp01(value);
			if (mValue == fValue)
				return;
			mValue = fValue;
			EventDelegate.Execute(onChange);
		}
	}

	void OnDrag(Vector2 delta)
	{
		value = mValue + delta.x / BarLength;
	}
}
