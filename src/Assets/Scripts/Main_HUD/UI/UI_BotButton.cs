/*
 * Holds per-button data for a bottom bar button: its type, its tint, its visibility from a bit
 * flag, and whether it stays hidden until an event is done. Presses report the type to the UI
 * manager.
 */
using UnityEngine;


/// <summary>
/// UI_Bot 의 버튼에 붙은 개별 데이터.
/// </summary>
public class UI_BotButton : MonoBehaviour {
	[SerializeField]
	BotButton BtnType;
	UISprite Img_Btn;

	public void ChangeBtnColor (Color _color) {
		if (null == Img_Btn)
			Img_Btn = gameObject.GetComponent<UISprite> ();
		Img_Btn.color = _color;
	}

	public bool IsButtonType (BotButton _btnType) {
		return (_btnType == BtnType) ? true : false;
	}

	public void SetActive (int _flag) {
		// The button is visible only when every bit of its type is set in the flag. For example,
		// type 4 with flag 6 shows, and with flag 3 it hides.
		gameObject.SetActive (((int)BtnType & _flag) == (int)BtnType);
	}

	void OnPress (bool _bPressed) {
		// 터치한 순간만 상관 한다.
		if (true == _bPressed) {
			MonoSingleton<UIManager>.instance.OnClickBotButton (BtnType);
		}
	}

	/// <summary>
	/// 첫 이벤트를 위해 가림.
	/// </summary>
	/// <returns><c>true</c>, if deactive was needed, <c>false</c> otherwise.</returns>
	public bool NeedDeactive () {
		if (IsButtonType (BotButton.stock)) {
			// The stock button stays hidden only while both purchase events are still needed.
			return GameData.GetInstance ().NeedEvent (EEvent.buy_PowerStation) && GameData.GetInstance ().NeedEvent (EEvent.buy_Farm);
		}
		if (IsButtonType (BotButton.farm)) {
			return GameData.GetInstance ().NeedEvent(EEvent.can_Farmming);
		}
		if (IsButtonType (BotButton.arbeit)) {
			return GameData.GetInstance ().NeedEvent(EEvent.can_Arbeit);
		}

		if (IsButtonType (BotButton.stock_farm)) {
			return GameData.GetInstance ().NeedEvent(EEvent.buy_Farm);
		}
		if (IsButtonType (BotButton.stock_landmark)) {
			return GameData.GetInstance ().NeedEvent(EEvent.buy_Landmark);
		}
		
		return false;
	}


}
