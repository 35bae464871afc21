using UnityEngine;

// The grow window: the Moregames cell, a GrowCell per mouse (info, up buttons, costume button, lock) and the random-gacha button.
public static class Grow
{
	public static Window_Grow Create(GameObject _menu)
	{
		GameObject go = Build.Go(_menu, "Window_Grow", false);
		Window_Grow window = Build.Add<Window_Grow>(go);
		Build.Set(window, "Align", Menu.Grid(go));

		GameObject more = Build.Prefab("Moregames");
		MoregamesCell moreCell = Build.Add<MoregamesCell>(more);
		moreCell.MainTexture = Build.Add<UITexture>(more);
		moreCell.GamesTexture = new Texture[] { Resources.Load<Texture>("Moregames/Banner_0") };
		Build.OnClick(more, moreCell, "OnClick_Link");
		window.MoregamesObj = more;

		Build.Set(window, "CellObj", Cell());

		GameObject gacha = Build.Go(go, "RandomGacha", false);
		Build.OnClick(gacha, window, "OnGachaBtnEvent");
		Build.Set(window, "RandomGacha", gacha);
		return Build.Auto(window);
	}

	// the cell prefab: the image (with the replay mark on it) replays the story, the costume button opens the closet
	static GrowCell Cell()
	{
		GameObject cellObj = Build.Prefab("GrowCell");
		GrowCell cell = Build.Add<GrowCell>(cellObj);
		UISprite lockImg = Build.Sprite(cellObj, "Lock");
		Build.Set(cell, "Lock", lockImg);
		Build.Set(cell, "LockLabel", Build.Label(lockImg.gameObject, "LockLabel"));
		Build.Auto(cell);
		Build.Localize(Build.Find(cellObj, "GrowUpBtn/txt_LvUp"), "Lv_Up");
		foreach (string strBtn in new string[] { "GrowUpBtn", "GrowUp10Btn", "GrowUp100Btn" })
		{
			Build.Find(cellObj, strBtn + "/Img_UpGold").GetComponent<UISprite>().spriteName = "Icon_Electric";
			Build.Find(cellObj, strBtn + "/Img_Disable").SetActive(false);
		}
		Build.Set(cell, "BackGround", new UISprite[] { Build.Add<UISprite>(cellObj) });
		Build.Find(cellObj, "GrowUp10Btn").SetActive(false);
		Build.Find(cellObj, "GrowUp100Btn").SetActive(false);

		GameObject img = Build.Find(cellObj, "GrowInfo/Img");
		Build.Find(cellObj, "GrowInfo/Btn_Replay").transform.parent = img.transform;
		Build.OnClick(img, cell, "OnImgCleck");
		Build.OnClick(Build.Find(cellObj, "GrowCostumBtn"), cell, "OnClosetCleck");
		return cell;
	}
}
