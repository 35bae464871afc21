using UnityEngine;

// Closet, interior and shop: the costume book beside the closet, and the parts of the costume and set item popups.
public static class Shop
{
	public static void Create(GameObject _root, UIManager _uim)
	{
		// the book stands where the playground was before the menu pushed it up
		GameObject book = Build.Go(_root, "CostumeBook", 0f, 350f, false);
		CostumeBook costumeBook = Build.Add<CostumeBook>(book);
		GameObject ground = Build.Go(book, "Ground");
		Build.Set(costumeBook, "Ground", ground);
		Build.Set(costumeBook, "ObjPrefab", BookMouse());
		Build.Set(costumeBook, "m_objFarm", BookObject(ground, "Farm"));
		Build.Set(costumeBook, "m_objLandmark", BookObject(ground, "Landmark"));
		_uim.CostumeBookManager = costumeBook;
		// the interior window lists the gacha as its first cell instead
		Build.Find(_root, "Menu/Window_Interior/RandomGacha").SetActive(false);

		// the gacha animation shows, then its end swaps it for the box
		GameObject costume = Build.Find(Build.Prefabs, "Costume");
		UI_PopUp_Costume costumePopUp = costume.GetComponent<UI_PopUp_Costume>();
		Build.Find(costume, "MouseModel").AddComponent<UISprite>();
		TweenScale gacha = costumePopUp.GachaAniObj.AddComponent<TweenScale>();
		gacha.from = new Vector3(0.5f, 0.5f, 1f);
		gacha.duration = 1.5f;
		gacha.onFinished.Add(Build.Call(costumePopUp, "OnEventFinishAniEnd"));
		Build.Localize(Build.Find(costume, "btnYes/txtString"), "Show_AD");

		GameObject setItem = Build.Find(Build.Prefabs, "SetItem");
		UI_PopUp_SetItem setItemPopUp = setItem.GetComponent<UI_PopUp_SetItem>();
		Build.Localize(setItemPopUp.txtTitle.gameObject, "Shop_SetItem");
		Build.Localize(setItemPopUp.txtContents.gameObject, "Shop_SetItem_Explain");
		Build.OnClick(Build.Find(setItem, "img_Btn"), setItemPopUp, "OnBtnEvent");
	}

	static Mouse_CostumeBook BookMouse()
	{
		GameObject go = Build.Prefab("Mouse_CostumeBook");
		Mouse_CostumeBook mouse = Build.Add<Mouse_CostumeBook>(go);
		Build.Set(mouse, "MouseInteraction", Playground.AnimObj(go, mouse, "MouseSprite"));
		return mouse;
	}

	// a farm or landmark of the stock window, shown once bought
	static Object_CostumeBook BookObject(GameObject _ground, string _strName)
	{
		GameObject go = Build.Go(_ground, _strName, false);
		Object_CostumeBook obj = Build.Add<Object_CostumeBook>(go);
		GameObject img = Build.Go(go, "Img");
		Build.Set(obj, "ObjSprite", Build.Add<UISprite>(img));
		UI_Interaction touch = Build.Add<UI_Interaction>(img);
		Build.Set(touch, "Collider", Build.Add<BoxCollider>(img));
		Build.Set(obj, "Interaction", touch);
		return obj;
	}
}
