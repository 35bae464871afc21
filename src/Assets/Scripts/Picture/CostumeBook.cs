/*
 * Fills a picture page with one entry per costume of the chosen mouse type, plus its farm and
 * landmark stock objects, then shows the page. Entries are pooled under Ground: Init hides them
 * all, then reuses inactive ones or adds new ones. The wheel type hides the entries and returns
 * without filling or showing the page.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 그림을 그릴 때 나올, 코스튬 정보.
/// </summary>
public class CostumeBook : MonoBehaviour {
	[SerializeField] Mouse_CostumeBook ObjPrefab;
	[SerializeField] GameObject Ground;
	[SerializeField] Object_CostumeBook m_objFarm;
	[SerializeField] Object_CostumeBook m_objLandmark;

	List<Mouse_CostumeBook> m_listObj = new List<Mouse_CostumeBook>();
	GDE_Mouse_Type m_eType = GDE_Mouse_Type.GDE_Mouse_Tui;
	List<MouseCostumeData> m_listCostumeData = new List<MouseCostumeData> ();

	public void Init (GDE_Mouse_Type _eType) {
		m_eType = _eType;
		ClearList ();

		if (GDE_Mouse_Type.GDE_Wheel == m_eType)
			return;
		// The reused list is filled by ref with the costumes for this type.
		MonoSingleton<MouseManager>.instance.MouseCostumeData_Get (m_eType, ref m_listCostumeData);

		for (int i = 0; i < m_listCostumeData.Count; ++i) {
			Mouse_CostumeBook obj = GetObj ();
			obj.Init (m_eType, m_listCostumeData [i].costume);
		}

		m_objFarm.Init (GameData.GetInstance ().GetStockData (m_eType, GDE_Stock_Type.GDE_Stock_Farm));
		m_objLandmark.Init (GameData.GetInstance ().GetStockData (m_eType, GDE_Stock_Type.GDE_Stock_Landmark));

		gameObject.SetActive (true);
	}

	Mouse_CostumeBook GetObj () {
		for (int i = 0; i < m_listObj.Count; ++i) {
			// Entries must become active in their own Init. Otherwise every call would hand back
			// the same entry.
			if (false == m_listObj[i].Active) {
				return m_listObj[i];
			}
		}

		Mouse_CostumeBook Obj = NGUITools.AddChild (Ground, ObjPrefab.gameObject).GetComponent<Mouse_CostumeBook> ();
		Obj.transform.localPosition = Vector3.zero;
		Obj.transform.localScale = Vector3.one;
		m_listObj.Add (Obj);
		return Obj;
	}

	void ClearList () {
		for (int i = 0; i < m_listObj.Count; ++i) {
			m_listObj [i].gameObject.SetActive (false);
		}
	}
}
