/*
 * Replaces the lamp shown under LampPosObj with the prefab for a costume and drives its brightness
 * from a 0–1 percentage. It switches between a fixed alpha and a running tween.
 */
using UnityEngine;

public class LampManager : MonoBehaviour 
{
	[SerializeField]
	private GameObject LampPosObj;
			
	private bool bLampTweenEnable;
	private UITexture imgLamp;
	private UI_Lamp LampData;

	private bool bChange = true;

	public void ChangeLamp(int _iCostume)
	{
		if (null != LampData) {
			DestroyImmediate(LampData.gameObject);
			LampData = null;
		}

		GameObject _goPrefabLamp = GameData.GetInstance().GetLampPrefab(_iCostume);
		if (null != _goPrefabLamp) {
			LampData = NGUITools.AddChild(LampPosObj, _goPrefabLamp).GetComponent<UI_Lamp>();			
		} else {
			Debug.LogError("ERROR GetLampPrefab() is Null");
		}

		// Marks the new lamp so the next SetLampLumen applies its mode even when bLampTweenEnable
		// already matches.
		bChange = true;
	}

	public void SetLampLumen(float _fPercent)		
	{		
		if (null == LampData) 		
			return;			

		// Above 0.25 the tween stops and alpha is held steady, so 0.6 gives alpha 0.6. At 0.25 or
		// below the tween runs instead, and its from value is clamped up to 0.25. The tween is
		// reset only on the switch into this mode.
		if (0.25f < _fPercent) {
			if (bChange || bLampTweenEnable) {
				bLampTweenEnable = false;
				LampData.tween.enabled = false;
				bChange = false;
			}			
			
			LampData.widget.alpha = Mathf.Clamp(_fPercent, 0.25f, 1.0f);
		} else {			
			if (bChange || (false == bLampTweenEnable)) { 	
				bLampTweenEnable = true;
				LampData.tween.enabled = true;
				LampData.tween.ResetToBeginning();
				bChange = false;
			}			
			
			LampData.tween.from = Mathf.Clamp(_fPercent, 0.25f, 1.0f);
		}
	}	
}
