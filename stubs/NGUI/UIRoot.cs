// Stand-in for NGUI's UIRoot.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlike NGUI's UIRoot, this stub never rescales the UI.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 1280;

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }
}
