using UnityEngine;

// The option popup's parts (languages, sound and notice toggles, BGM slider, coupon, cloud, links, restore) and the camera popup's background.
public static class Options
{
	public static void Create(GameObject _prefabs)
	{
		// Expects Option and Camera under _prefabs, carrying their popup components.
		GameObject option = Build.Find(_prefabs, "Option");
		UI_PopUp_Option popUp = option.GetComponent<UI_PopUp_Option>();

		// Each code names its sprite and its handler, such as "en" calling SelectLanguage_en.
		// img_Language keeps this order.
		string[] strLanguages = { "ko", "en", "jp", "cns", "cnt" };
		GameObject languages = Build.Go(option, "Language");
		UISprite[] sprites = new UISprite[strLanguages.Length];
		for (int i = 0; i < sprites.Length; ++i)
		{
			sprites[i] = Build.Sprite(languages, strLanguages[i], "Button2");
			Build.OnClick(sprites[i].gameObject, popUp, "SelectLanguage_" + strLanguages[i]);
		}
		Build.Set(popUp, "img_Language", sprites);

		// img_SoundSelect holds BGM first, then Effect.
		Build.Set(popUp, "img_SoundSelect", new GameObject[] { Toggle(option, popUp, "BGM", "SetSound_BGM"), Toggle(option, popUp, "Effect", "SetSound_Effect") });
		Build.Set(popUp, "img_Noti_Select", new GameObject[] { Toggle(option, popUp, "Noti", "SetNotification_Effect") });
		Build.Find(option, "bgmSlider").GetComponent<UISlider>().onChange.Add(Build.Call(popUp, "SetSound_BGM_Volume"));

		// the coupon input shows what is typed in txt_Cupon; Submit sends it
		Button(option, popUp, "Submit", "OnSubmit_Cupon");
		GameObject inside = Build.Find(option, "OtherInfo");
		// Hidden at start.
		inside.SetActive(false);
		Button(inside, inside.GetComponent<PopUp_Inside>(), "btnOk", "OnBtnEvent");

		Button(option, popUp, "Save", "Cloud_Save");
		Button(option, popUp, "Load", "Cloud_Load");
		Build.OnClick(Build.Find(option, "RestoreBtn"), popUp, "RestorePurchases");
		GameObject links = Build.Go(option, "Links");
		// Each link's button calls Link_<name>, so "Blog" calls Link_Blog.
		foreach (string strLink in new string[] { "Achievement", "Leaderboard", "Facebook", "Blog", "Youtube", "Twitter", "Cafe", "Instargram" })
			Button(links, popUp, strLink, "Link_" + strLink);

		GameObject camera = Build.Find(_prefabs, "Camera");
		Button(camera, camera.GetComponent<UI_PopUp_Camera>(), "BG", "OnClick_BG");
	}

	// a button with its on-mark: the mark is what the popup shows or hides
	static GameObject Toggle(GameObject _parent, MonoBehaviour _target, string _strName, string _strMethod)
	{
		GameObject go = Button(_parent, _target, _strName, _strMethod);
		// Returns the Check child, not the button, because that mark is what the popup toggles.
		return Build.Go(go, "Check");
	}

	static GameObject Button(GameObject _parent, MonoBehaviour _target, string _strName, string _strMethod)
	{
		GameObject go = Build.Go(_parent, _strName);
		Build.OnClick(go, _target, _strMethod);
		return go;
	}
}
