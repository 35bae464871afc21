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

		// the option's language buttons (ko, en, jp, cns, cnt), sound marks (BGM, effect) and notice mark
		GameObject option = Build.Find(Build.Prefabs, "Option");
		UISprite[] languages = new UISprite[5];
		for (int i = 0; i < languages.Length; ++i)
			languages[i] = Build.Sprite(option, "Language" + i, "Button2");
		UI_PopUp_Option optionPopUp = option.GetComponent<UI_PopUp_Option>();
		Build.Set(optionPopUp, "img_Language", languages);
		Build.Set(optionPopUp, "img_SoundSelect", new GameObject[] { Build.Go(option, "BGM"), Build.Go(option, "Effect") });
		Build.Set(optionPopUp, "img_Noti_Select", new GameObject[] { Build.Go(option, "Noti") });

		Build.Find(Build.Prefabs, "OutofTime/Btn_AD").SetActive(false);
	}
}
