/*
 * Spawns at most one cat under this object. IsBothring reports whether one exists, and it turns
 * false again once the spawned object is destroyed.
 */
using UnityEngine;

public class CatManager : MonoBehaviour {
	[SerializeField] GameObject CatPrefab;
	GameObject CatObj;
	
	public void CreateCat () {
		if(null == CatObj) {
			CatObj = NGUITools.AddChild(gameObject, CatPrefab);
			CatObj.transform.localPosition = Vector3.one;
			CatObj.transform.localScale = Vector3.one;
		}
	}
	
	public bool IsBothring () {
		return null != CatObj;
	}
}
