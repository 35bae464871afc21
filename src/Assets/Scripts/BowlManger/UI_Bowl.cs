/*
 * Shows how full one food or water bowl is. It refreshes from the remaining buff percentage at
 * Start, on demand, and every 10 seconds while enabled. Pressing the bowl asks the UI manager to
 * open the roulette pop-up for its buff type.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 그릇.
/// </summary>
public class UI_Bowl : MonoBehaviour {
	[SerializeField] EBuffType Type;
	[SerializeField] UITexture img_Bowl_f;
	[SerializeField] UITexture img_Bowl_b;
	[SerializeField] UITexture img_food;
	TweenRotation EmptyAni = null;

	public void ChangeBowlImg(Texture _front, Texture _back) {
		if (null != img_Bowl_f)
			img_Bowl_f.mainTexture = _front;
		if (null != img_Bowl_b)
			img_Bowl_b.mainTexture = _back;

	}

	static WaitForSeconds WaitTime = new WaitForSeconds (10);
	public void ForceFoodChecker () {
		ChanageFoodRatio (GameData.GetInstance ().BuffInfo.GetRamainPercent (Type));
	}
	void ChanageFoodRatio (float _fPercent) {
		// A negative percent means empty: the food is hidden, the rotation tween replays, and the
		// electricity event for this bowl's type fires. This repeats on every check while the bowl
		// stays empty.
		if (_fPercent < 0) {
			PlayEmptyAni ();
			img_food.gameObject.SetActive (false);
			// 전기가 안들어옴.
			switch (Type) {
			case EBuffType.Food:
				if (null != GameData.OnEventChangeElectricity_Per_Sec)
					GameData.OnEventChangeElectricity_Per_Sec ();
				break;
			case EBuffType.Water:
				if (null != GameData.OnEventChangeElectricity_Per_Tap)
					GameData.OnEventChangeElectricity_Per_Tap ();
				break;
			}
		} else {
			if (false == img_food.gameObject.activeSelf)
				img_food.gameObject.SetActive (true);
			int iValue = (Type == EBuffType.Food) ? 50 : 24;
			// The height is 10 plus up to 50 for food or up to 24 for water. For example, food at
			// 0.5 gives 10 + 25 = 35, and values above 1 clamp to 60.
			img_food.SetDimensions (152, 10 + Mathf.Clamp ((int)(iValue * _fPercent), 0, iValue));
		}
	}

	void PlayEmptyAni () {
		if (null != EmptyAni) {
			EmptyAni.ResetToBeginning ();
			EmptyAni.PlayForward ();
		}
	}

	void Start () {
		EmptyAni = gameObject.GetComponent<TweenRotation> ();
		ForceFoodChecker ();
	}

	void OnEnable () {
		StartCoroutine (FoodChecker ());
	}
	void OnDisable () {
		StopAllCoroutines ();
	}

	void OnPress (bool _bPressed) {
		// 터치한 순간만 상관 한다.
		if (true == _bPressed) {
			MonoSingleton<UIManager>.instance.TryOpenRoulettePopUp (Type);
		}
	}

	IEnumerator FoodChecker () {
		while (true) {
			ChanageFoodRatio (GameData.GetInstance ().BuffInfo.GetRamainPercent (Type));
			yield return WaitTime;
		}
	}
}
