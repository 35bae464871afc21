// Stand-in for NGUI's UILocalize: keeps its UILabel's text in the current language, on enable and when the language changes.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	void OnEnable() { OnLocalize(); }

	public void OnLocalize() { GetComponent<UILabel>().text = Localization.Get(key); }
}
