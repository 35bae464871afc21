using System.Reflection;
using UnityEngine;

// PopUpManager and its popup prefabs: each a panel with title, contents, and yes/no buttons with their labels.
public static class Popups
{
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
			popUp.btnYes.SetLocalizeString("Check");
			popUp.btnNo.SetLocalizeString("Close");
			field.SetValue(popUpMgr, popUp);
		}

		Options.Create(Build.Prefabs);

		Build.Find(Build.Prefabs, "OutofTime/Btn_AD").SetActive(false);
		PlaygroundLife.Roulette(Build.Find(Build.Prefabs, "Roulette"));
	}
}
