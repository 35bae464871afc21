// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on the same object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	public float value
	{
		get { return rect.alpha; }
		set { rect.alpha = value; }
	}

	UIRect rect
	{
		get
		{
			if (mRect == null)
				mRect = GetComponent<UIRect>();
			return mRect;
		}
	}

	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }
}
