/*
 * Builds the cell prefabs for the arbeit, power plant and stock windows and passes each one to
 * Menu.List, which makes the inactive window and stores the cell as its CellObj. Parts are set on
 * the cell by field name through Build.Set. Arbeit and PowerPlant share Button and Lock and then
 * run Build.Auto, which adds a plain child only for fields still null, so any part set explicitly
 * must be set before Auto runs. Stock skips Auto, so its unset fields stay null.
 */
using UnityEngine;

// The gold windows behind the arbeit and stock buttons: part-time jobs, power plants, farms and landmarks, each with its cell prefab.
public static class Jobs
{
	public static Window_Arbeit Arbeit(GameObject _menu)
	{
		GameObject cellObj = Build.Prefab("ArbeitCell");
		ArbeitCell cell = Build.Add<ArbeitCell>(cellObj);
		UISprite back = Build.Add<UISprite>(cellObj);
		back.spriteName = "Cell";
		Build.Set(cell, "txt_Name", Build.Label(cellObj, "txt_Name"));
		UILabel position = Build.Label(cellObj, "txt_PositionName");
		Build.Set(cell, "txt_PositionName", position);
		// The promotion tween sits on the position label and stays disabled until the cell plays
		// it.
		Build.Set(cell, "PromotionTween", Build.Tween<TweenScale>(position.gameObject));
		Build.Set(cell, "txt_TotalMoney", Build.Label(cellObj, "txt_TotalMoney"));
		UISprite gauge = Build.Sprite(cellObj, "img_Guage", "Gauge");
		Build.Set(cell, "img_Guage", gauge);
		Build.Set(cell, "txt_RmainTime", Build.Label(cellObj, "txt_RmainTime"));
		// Both the cell background and the gauge back go into LockBackGround, while the power
		// plant cell lists only its background.
		Build.Set(cell, "LockBackGround", new UISprite[] { back, Build.Sprite(cellObj, "img_GuageBack", "GaugeBack") });
		Button(cellObj, cell);
		GameObject tag = Build.Go(cellObj, "obj_Tag", false);
		Build.Add<UISprite>(tag).spriteName = "Tag";
		Build.Set(cell, "obj_Tag", tag);
		Build.Set(cell, "txt_TagMoney", Build.Label(tag, "txt_TagMoney"));
		Lock(cellObj, cell);
		return Menu.List<Window_Arbeit>(_menu, Build.Auto(cell));
	}

	public static Window_PowerPlant PowerPlant(GameObject _menu)
	{
		GameObject cellObj = Build.Prefab("PowerPlantCell");
		PowerPlantCell cell = Build.Add<PowerPlantCell>(cellObj);
		UISprite back = Build.Add<UISprite>(cellObj);
		back.spriteName = "Cell";
		Build.Set(cell, "LockBackGround", new UISprite[] { back });
		Button(cellObj, cell);
		Lock(cellObj, cell);
		return Menu.List<Window_PowerPlant>(_menu, Build.Auto(cell));
	}

	public static Window_Stock Stock(GameObject _menu)
	{
		GameObject cellObj = Build.Prefab("StockCell");
		StockCell cell = Build.Add<StockCell>(cellObj);
		Build.Add<UISprite>(cellObj).spriteName = "Cell";
		Build.Set(cell, "txt_Name", Build.Label(cellObj, "txt_Name"));
		GameObject btn = Build.Go(cellObj, "Btn");
		Build.Add<UISprite>(btn).spriteName = "Icon_LevelUP01";
		Build.Set(cell, "txt_Btn", Build.Label(btn, "txt_Btn"));
		Build.Set(cell, "txt_BtnMoney", Build.Label(btn, "txt_BtnMoney"));
		Build.OnClick(btn, cell, "OnClickEvent");
		// Stock builds its own button instead of calling Button, so it has no img_Btn or
		// img_BtnMoney, and its cell reaches Menu.List without Auto.
		return Menu.List<Window_Stock>(_menu, cell);
	}

	// the button: its sprite, label, price and price icon; a click calls the cell's OnClickEvent
	static void Button(GameObject _cellObj, MonoBehaviour _cell)
	{
		// txt_Btn, txt_BtnMoney and img_BtnMoney are children of this button sprite, so they move
		// and deactivate together with it.
		UISprite btn = Build.Sprite(_cellObj, "img_Btn", "Icon_LevelUP01");
		Build.Set(_cell, "img_Btn", btn);
		Build.Set(_cell, "txt_Btn", Build.Label(btn.gameObject, "txt_Btn"));
		Build.Set(_cell, "txt_BtnMoney", Build.Label(btn.gameObject, "txt_BtnMoney"));
		Build.Set(_cell, "img_BtnMoney", Build.Sprite(btn.gameObject, "img_BtnMoney", "Icon_Electric"));
		Build.OnClick(btn.gameObject, _cell, "OnClickEvent");
	}

	static void Lock(GameObject _cellObj, MonoBehaviour _cell)
	{
		UISprite lockImg = Build.Sprite(_cellObj, "Lock", "Lock");
		Build.Set(_cell, "Lock", lockImg);
		Build.Set(_cell, "txt_Lock", Build.Label(lockImg.gameObject, "txt_Lock"));
	}
}
