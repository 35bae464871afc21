/*
 * Owns the single current background instance, replaces it on costume changes, and forwards touch
 * and mouse input to it. Touch effects are pooled: an inactive effect is reused, otherwise a new
 * one is instantiated under this object and kept. Every query falls back to null, -1 or None while
 * no background is loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundManager : MonoBehaviour {
	Background BG_Data;

	[SerializeField] BG_Effect effectPerfab;

	List<BG_Effect> listEffect = new List<BG_Effect>();


	/// <summary>
	/// This is a linear scan for the first inactive effect. The list only grows and never shrinks.
	/// </summary>
	BG_Effect FindEffect () {
		for (int i = 0; i < listEffect.Count; ++i) {
			if (false == listEffect[i].Active) {
				return listEffect[i];
			}
		}

		// 모자랄경우. 
		BG_Effect newEffect = Instantiate (effectPerfab);
		newEffect.transform.parent = transform;
		newEffect.transform.localScale = Vector3.one;
		listEffect.Add (newEffect);
		return newEffect;
	}

	public void CreateEffect (Vector3 _vWorldPos) {
		if (null == BG_Data)
			return;
		BG_Effect eff = FindEffect ();
		eff.StartEffect (_vWorldPos, BG_Data.BGID);
	}

	/// <summary>
	/// 전구가 켜질 때 나오는 특수 효과 텍스쳐.
	/// </summary>
	/// <returns>The BG effect texture.</returns>
	public Texture GetBGEffectTexture () {
		if (null == BG_Data)
			return null;
		return BG_Data.EffectTexture;
	}

	/// <summary>
	/// 밥을 줄 때 나오는 특수 효과 텍스쳐.
	/// </summary>
	/// <returns>The fall effect texture.</returns>
	public Texture GetFallEffectTexture () {
		if (null == BG_Data)
			return null;
		return BG_Data.FallTexture;
	}

	public int GetBGCostumeID () {
		if (null == BG_Data)
			return -1;
		return BG_Data.BGID;
	}


	public void ChangeBG (int _iCostume) {

		// 이전 배경 있으면 없애기.
		if (null != BG_Data) {
			// The old background is destroyed and the reference cleared first, so a missing prefab
			// leaves no background loaded and the later calls take their fallbacks.
			DestroyImmediate (BG_Data.gameObject, true);
			BG_Data = null;
		}

		GameObject ObjPrefeb = GameData.GetInstance ().GetBGPrefab (_iCostume);
		if (null != ObjPrefeb) {
			// The prefab must carry a Background component. Init stores the costume id that
			// CreateEffect and GetBGCostumeID later read.
			BG_Data = NGUITools.AddChild (gameObject, ObjPrefeb).GetComponent<Background> ();
			BG_Data.Init (_iCostume);
		} else {
			Debug.LogError ("ERROR GetBGPrefab() is Null");
		}
	}


	public void ChangeFarmBG (int _iCostume) {
		// 이전 배경 있으면 없애기.
		if (null != BG_Data) {
			DestroyImmediate (BG_Data.gameObject, true);
			BG_Data = null;
		}

		// This follows the same flow as ChangeBG, except that the prefab comes from the farm
		// lookup.
		GameObject ObjPrefeb = GameData.GetInstance ().GetFarmBGPrefab (_iCostume);
		if (null != ObjPrefeb) {
			BG_Data = NGUITools.AddChild (gameObject, ObjPrefeb).GetComponent<Background> ();
			BG_Data.Init (_iCostume);
		} else {
			Debug.LogError ("ERROR GetBGPrefab() is Null");
		}
	}

	public void Interaction_Touch (Vector3 _vWorld) {
		if (null != BG_Data) {
			BG_Data.Touch (_vWorld);
		}
	}

	public MouseWithBGInteractionType Interaction_Mouse (Vector3 _vWorld, out float _outTime) {
		_outTime = 0;
		if (null != BG_Data) {
			return BG_Data.MouseInteraction (_vWorld, out _outTime);
		} 
		return MouseWithBGInteractionType.None;
	}

}
