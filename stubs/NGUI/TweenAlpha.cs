// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on the same object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get { return GetComponent<UIRect>().alpha; }
		set { GetComponent<UIRect>().alpha = value; }
	}

	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }
}
