using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// PopUpManager and its popup prefabs: each a panel with title, contents, and yes/no buttons with their labels.
public static class Popups
{
	// the title, and the contents if given, of each popup whose code sets none
	static readonly Dictionary<string, string[]> TEXTS = new Dictionary<string, string[]>
	{
		{ "Daily", new string[] { "Daily_Reward" } },
		{ "OutofTime", new string[] { "OutofTime", "OutofTime_Explain" } },
		{ "Option", new string[] { "Option", "Option_Explain" } },
		{ "Camera", new string[] { "Camera", "Camera_Explain" } },
		{ "RequestAssessment", new string[] { "RequestAssessment", "RequestAssessment_Explain" } },
		{ "LuckyBag", new string[] { "LuckyBag" } },
		{ "Roulette", new string[] { "Roulette", "Roulette_Explain" } },
	};

	public static void Create(GameObject _root, UIManager _uim)
	{
		PopUpManager popUpMgr = Build.Child<PopUpManager>(_root, "PopUp");
		_uim.PopUpMgr = popUpMgr;

		foreach (FieldInfo field in typeof(PopUpManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			if (!typeof(PopUp).IsAssignableFrom(field.FieldType))
				continue;
			GameObject go = Build.Prefab(field.Name.Replace("Prefab", string.Empty));
			Build.Add<UIPanel>(go);
			PopUp popUp = (PopUp)go.AddComponent(field.FieldType);
			Build.Auto(popUp);
			// the roulette's code words its buttons itself
			if (typeof(UI_PopUp_Roulette) != field.FieldType)
			{
				Build.Localize(Build.Find(go, "btnYes/txtString"), "Check");
				Build.Localize(Build.Find(go, "btnNo/txtString"), "Close");
			}
			string[] texts;
			if (TEXTS.TryGetValue(go.name, out texts))
			{
				Build.Localize(popUp.txtTitle.gameObject, texts[0]);
				if (1 < texts.Length)
					Build.Localize(popUp.txtContents.gameObject, texts[1]);
			}
			field.SetValue(popUpMgr, popUp);
		}

		Options.Create(Build.Prefabs);

		Build.Find(Build.Prefabs, "OutofTime/Btn_AD").SetActive(false);
		PlaygroundLife.Roulette(Build.Find(Build.Prefabs, "Roulette"));
	}
}
