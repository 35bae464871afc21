/*
 * Shows a message tooltip by activating itself, setting the label and replaying the alpha tween
 * from the start. End hides it again.
 */
using UnityEngine;

/// <summary>
/// 잠금된 컨텐츠를 누르면 이 팁을 보여준다.
/// </summary>
public class UI_BotToolTip : MonoBehaviour {
	[SerializeField] UILabel txtTooltip;
	[SerializeField] TweenAlpha tweenAlpha;

	public void StartToolTip (string _strMsg) {
		gameObject.SetActive (true);
		if (null != txtTooltip)
			txtTooltip.text = _strMsg;

		tweenAlpha.ResetToBeginning ();
		tweenAlpha.PlayForward ();
	}

	public void End () {
		gameObject.SetActive (false);
	}
}
