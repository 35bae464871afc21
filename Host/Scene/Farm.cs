/*
 * Builds the sunflower farm under _root, starting inactive, and hands each part to FarmManager or
 * UIManager by field name through Build.Set, which throws MissingFieldException when a name
 * matches no field on the script or its base types. The effect object gets its parts from
 * Build.Auto, and its marker children are then moved onto the pot and onto the Top bar icons, so
 * Top/Poo, Top/SunSeed and Top/Sprout must already exist under _root. Last, one farm background
 * prefab is registered for each costume row of the interior table.
 */
using UnityEngine;

// The sunflower farm: background, pot, plant steps, pot menu, effects and notice box; and the prefabs they load.
public static class Farm
{
	public static GameObject Create(GameObject _root, UIManager _uim)
	{
		GameObject farm = Build.Go(_root, "Game_Farm", false);
		Build.Set(_uim, "Game_Farm", farm);
		FarmManager farmMgr = Build.Add<FarmManager>(farm);

		Build.Set(farmMgr, "BGManager", Build.Child<BackgroundManager>(farm, "Background"));
		GameObject pot = Build.Go(farm, "Pot", 0f, -350f);
		Build.Set(farmMgr, "PotObj", Build.Add<UITexture>(pot));
		Build.Add<FarmInteraction>(pot);

		UI_PlantStep[] steps = new UI_PlantStep[6];
		for (int i = 0; i < steps.Length; ++i)
		{
			steps[i] = Build.Child<UI_PlantStep>(pot, ((EPlantStep)i).ToString(), false);
			// Step 0 reuses the first flower sprite: i = 0 and i = 1 both give FarmUI_Flower01,
			// and i = 5 gives FarmUI_Flower05.
			Build.Add<UISprite>(steps[i].gameObject).spriteName = "FarmUI_Flower0" + (i < 1 ? 1 : i);
			Build.Tween<TweenAlpha>(steps[i].gameObject).duration = 0.5f;
		}
		// Only the last step gets this 0.1 s position tween toward x = 5, and like every
		// Build.Tween it stays disabled until played.
		TweenPosition shake = Build.Tween<TweenPosition>(steps[5].gameObject);
		shake.to = new Vector3(5f, 0f, 0f);
		shake.duration = 0.1f;
		Build.Set(farmMgr, "PlantSteps", steps);

		GameObject menu = Build.Go(farm, "PotMenu", 0f, -560f);
		farmMgr.PotMenu = new UI_PotMenu[5];
		for (int i = 0; i < farmMgr.PotMenu.Length; ++i)
		{
			farmMgr.PotMenu[i] = Build.Auto(Build.Child<UI_PotMenu>(menu, "Pot" + i));
			farmMgr.PotMenu[i].PotNum = i;
		}

		GameObject noti = Build.Go(farm, "NotiBox", 250f, 300f, false);
		Build.Set(farmMgr, "FarmPlantNotiBox", Build.Auto(Build.Add<UI_FarmNotiBox>(noti)));

		GameObject effectObj = Build.Go(farm, "FarmEffect");
		UI_FarmEffect effect = Build.Add<UI_FarmEffect>(effectObj);
		GameObject move = Build.Prefab("MoveEffect");
		// This is set before Build.Auto(effect) because Auto skips fields that are already
		// non-null, so this prefab is kept instead of an empty child.
		Build.Set(effect, "MoveEffectPrefab", Build.Auto(Build.Add<UI_BezierCurve>(move)));
		Build.Auto(effect);
		foreach (string strTween in new string[] { "StepUpEffectObj", "BGTweenObj" })
		{
			// These children were made by Auto and named after fields, so GetComponent<TweenAlpha>
			// returns null unless Auto added a TweenAlpha there.
			GameObject go = Build.Find(effectObj, strTween);
			go.GetComponent<TweenAlpha>().duration = 0.5f;
			Build.Add<UITexture>(go);
			go.SetActive(false);
		}
		Build.Find(effectObj, "PotPos").transform.position = pot.transform.position;
		Build.Find(effectObj, "FlowerPos").transform.position = pot.transform.position + new Vector3(0f, 150f, 0f);
		Build.Find(effectObj, "TopPooPos").transform.position = Build.Find(_root, "Top/Poo").transform.position;
		Build.Find(effectObj, "TopSunSeedPos").transform.position = Build.Find(_root, "Top/SunSeed").transform.position;
		Build.Find(effectObj, "TopSproutPos").transform.position = Build.Find(_root, "Top/Sprout").transform.position;
		Build.Set(farmMgr, "FarmEffect", effect);

		foreach (int iCostume in Playground.Costumes(GDE_Interior_Type.GDE_Interior_Farm_BG))
		{
			GameObject go = Build.Prefab("FarmBG_" + iCostume, "Prefab/FarmBGPrefab/FarmBG_" + iCostume);
			// An empty Interactions array gives farm backgrounds no interaction zones.
			Build.Set(Build.Add<Background>(go), "Interactions", new BG_Interaction[0]);
			Build.Add<UITexture>(go);
		}
		return farm;
	}
}
