/*
 * Builds the playground under _root, active, and sets its parts on UIManager, MouseManager and
 * each manager by field name through Build.Set; it also builds the prefabs those managers load.
 * Top/Poo, Top/Poo/Icon, Top/SunSeed and Top/Sprout must already exist under _root, because
 * Build.Find returns null otherwise. PlaygroundLife.Create then fills in the cat and spider made
 * here, and Backgrounds, Lamps and Mice register one prefab per row of the interior and closet
 * tables under their Resources paths. Costumes is also read by the farm builder.
 */
using System.Collections.Generic;
using UnityEngine;

// The playground: background, wheel, mice, bowls, lamp, poo, effects, cat and spider; and the prefabs they load.
public static class Playground
{
	public static GameObject Create(GameObject _root, UIManager _uim, MouseManager _mm)
	{
		GameObject ground = Build.Go(_root, "Game_Playground");
		Build.Set(_uim, "Game_Playground", ground);
		// The slide tween moves between y = 0 when shown and y = 350 when off, and it stays
		// disabled until played.
		Build.Set(_uim, "PlaygroundObject", Build.Tween<TweenPosition>(ground));
		Build.Set(_uim, "PlaygroundOnPos", Vector3.zero);
		Build.Set(_uim, "PlaygroundOffPos", new Vector3(0f, 350f, 0f));

		GameObject bg = Build.Go(ground, "Background");
		_uim.BackgroundParent = Build.Add<BackgroundManager>(bg);
		Build.Set(_uim.BackgroundParent, "effectPerfab", BGEffect());

		GameObject cycleObj = Build.Go(ground, "Cycle", 0f, -100f);
		UI_Cycle cycle = Build.Add<UI_Cycle>(cycleObj);
		UITexture wheel = Build.Child<UITexture>(cycleObj, "Wheel");
		Build.Set(cycle, "Wheel", wheel.gameObject);
		Build.Set(cycle, "FeverEffect", Build.Go(cycleObj, "Fever", false));
		Build.Set(_uim, "Cycle", cycle);
		Build.Set(_uim, "Wheel", wheel);

		GameObject mouseRoot = Build.Go(ground, "Mouse_Root", 0f, -100f);
		Build.Set(_mm, "Mouse_Root", mouseRoot);
		Build.Set(_mm, "EffectPosObj", Build.Go(ground, "EffectPos", 0f, 150f));

		GameObject bowls = Build.Go(ground, "Bowls", 0f, -505f);
		BowlManger bowlMgr = Build.Add<BowlManger>(bowls);
		// Food sits at x = -150 and Water at x = 150, and BowlData keeps them in that order.
		Build.Set(bowlMgr, "BowlData", new UI_Bowl[] { Bowl(bowls, "Food", EBuffType.Food, -150f), Bowl(bowls, "Water", EBuffType.Water, 150f) });
		_uim.BowlManager = bowlMgr;

		GameObject lamp = Build.Go(ground, "Lamp", 0f, 400f);
		LampManager lampMgr = Build.Add<LampManager>(lamp);
		Build.Set(lampMgr, "LampPosObj", lamp);
		Build.Set(_uim, "LampManager", lampMgr);

		GameObject poo = Build.Go(ground, "Poo");
		PooManager pooMgr = Build.Add<PooManager>(poo);
		Build.Set(pooMgr, "PooPrefab", PooPrefab());
		GameObject gold = Build.Prefab("GoldPooReward");
		// No Resources path is given, so this prefab is only kept under the prefab root and is not
		// registered.
		Build.Set(Build.Add<UI_GoldPooReward>(gold), "Img_Bezier", Build.Sprite(gold, "Img"));
		Build.Set(pooMgr, "GoldPooRewardPrefab", gold.GetComponent<UI_GoldPooReward>());
		Build.Set(pooMgr, "WheelWidget", wheel.gameObject);
		// Icon must carry a UISprite; otherwise GetComponent returns null and ImgPooInfomation
		// stays empty.
		Build.Set(pooMgr, "ImgPooInfomation", Build.Find(_root, "Top/Poo/Icon").GetComponent<UISprite>());
		Build.Set(pooMgr, "PooInfoObj", Build.Find(_root, "Top/Poo"));
		Build.Set(pooMgr, "SeedInfoObj", Build.Find(_root, "Top/SunSeed"));
		Build.Set(pooMgr, "SproutInfoObj", Build.Find(_root, "Top/Sprout"));
		_uim.PooManager = pooMgr;

		Build.Set(_uim, "EffectManager", Effects(ground));
		Build.Set(_uim, "CatMgr", Build.Child<CatManager>(ground, "Cat"));
		Build.Set(_uim, "SpiderMgr", Build.Child<SpiderManager>(ground, "Spider"));
		// This must follow the two Child calls above, because it finds the Cat and Spider objects
		// by name and reads their managers.
		PlaygroundLife.Create(ground);

		Backgrounds();
		Lamps();
		Mice();
		return ground;
	}

	static UI_Bowl Bowl(GameObject _parent, string _strName, EBuffType _eType, float _fX)
	{
		GameObject go = Build.Go(_parent, _strName, _fX, 0f);
		UI_Bowl bowl = Build.Add<UI_Bowl>(go);
		// A disabled rotation toward 10 degrees on z; its start and duration keep their default
		// values.
		Build.Tween<TweenRotation>(go).to = new Vector3(0f, 0f, 10f);
		Build.Set(bowl, "Type", _eType);
		Build.Set(bowl, "img_Bowl_b", Build.Child<UITexture>(go, "Back"));
		Build.Set(bowl, "img_food", Build.Child<UITexture>(go, _strName));
		Build.Set(bowl, "img_Bowl_f", Build.Child<UITexture>(go, "Front"));
		return bowl;
	}

	static BG_Effect BGEffect()
	{
		GameObject go = Build.Prefab("BG_Effect");
		BG_Effect effect = Build.Add<BG_Effect>(go);
		Build.Set(effect, "EffectList", new UITexture[] { Build.Add<UITexture>(go) });
		// The effect fades from 1 to 0 over 0.5 s and then calls EndEffect on itself.
		Build.Set(effect, "EffectTween", Build.Fade(go, 0.5f, effect, "EndEffect"));
		return effect;
	}

	static UI_Poo PooPrefab()
	{
		GameObject go = Build.Prefab("Poo");
		UI_Poo poo = Build.Add<UI_Poo>(go);
		Build.Set(poo, "img_Poo", Build.Add<UISprite>(go));
		Build.Set(poo, "col_Poo", Build.Add<BoxCollider>(go));
		// A click on the prefab calls the poo's own OnClickEvent.
		Build.OnClick(go, poo, "OnClickEvent");
		return poo;
	}

	static PlaygroundEffectManager Effects(GameObject _parent)
	{
		PlaygroundEffectManager effects = Build.Child<PlaygroundEffectManager>(_parent, "Effect");
		Build.Set(effects, "effectPerfab", TextEffect<StringEffect>("StringEffect"));

		GameObject love = Build.Prefab("LoveEffect");
		// Only the LoveEffect component goes into LovePerfab; its ParticleSystem sits on the same
		// object.
		Build.Set(Build.Add<LoveEffect>(love), "particle_Love", Build.Add<ParticleSystem>(love));
		Build.Set(effects, "LovePerfab", love.GetComponent<LoveEffect>());
		return effects;
	}

	// a floating text prefab (StringEffect, ScoreEffect): its label pops, then rises
	public static T TextEffect<T>(string _strName) where T : MonoBehaviour
	{
		GameObject go = Build.Prefab(_strName);
		T effect = Build.Add<T>(go);
		Build.Set(effect, "labelString", Build.Add<UILabel>(go));
		// tweenEffect_1 scales from 1.5 over 0.2 s. tweenEffect_2 runs for 0.5 s, but its start
		// and end are left unset here, and both tweens stay disabled until played.
		Build.Set(effect, "tweenEffect_1", Build.Scale(go, 1.5f, 1.5f, 0.2f));
		TweenPosition rise = Build.Tween<TweenPosition>(go);
		rise.duration = 0.5f;
		Build.Set(effect, "tweenEffect_2", rise);
		return effect;
	}

	// the mouse's picture, its sprite animation (set as _strField of _mouse) and the touch on it
	public static UI_MouseInteraction AnimObj(GameObject _go, MonoBehaviour _mouse, string _strField)
	{
		// The sprite, the animation, the touch script and its BoxCollider all share one child
		// named AnimObj; the collider's size is not set here.
		GameObject anim = Build.Go(_go, "AnimObj");
		Build.Add<UISprite>(anim);
		Build.Set(_mouse, _strField, Build.Add<UI_SpriteAni>(anim));
		UI_MouseInteraction touch = Build.Add<UI_MouseInteraction>(anim);
		Build.Set(touch, "Collider", Build.Add<BoxCollider>(anim));
		return touch;
	}

	// one BG_{c} and Lamp_{c} prefab for every costume the interior table holds
	static void Backgrounds()
	{
		// Costume 3, for example, gives a prefab named BG_3 registered at Prefab/BGPrefab/BG_3.
		// PlaygroundLife.Background adds its zones, and costume 0 also gets the ambient zone.
		foreach (int iCostume in Costumes(GDE_Interior_Type.GDE_Interior_BG))
		{
			GameObject go = Build.Prefab("BG_" + iCostume, "Prefab/BGPrefab/BG_" + iCostume);
			PlaygroundLife.Background(Build.Add<Background>(go), iCostume);
			Build.Add<UITexture>(go);
		}
	}

	static void Lamps()
	{
		foreach (int iCostume in Costumes(GDE_Interior_Type.GDE_Interior_Lamp))
		{
			GameObject go = Build.Prefab("Lamp_" + iCostume, "Prefab/LampPrefab/Lamp_" + iCostume);
			UI_Lamp lamp = Build.Add<UI_Lamp>(go);
			lamp.widget = Build.Add<UITexture>(go);
			// The lamp's alpha tween ping-pongs toward 1 from its default start and stays disabled
			// until played.
			lamp.tween = Build.Tween<TweenAlpha>(go);
			lamp.tween.to = 1f;
			lamp.tween.style = UITweener.Style.PingPong;
		}
	}

	/// <summary>
	/// Produces one entry per row, in table order, and repeated costumes appear more than once. An
	/// empty table gives an empty list, so no prefabs are built.
	/// </summary>
	public static List<int> Costumes(GDE_Interior_Type _eType)
	{
		List<int> list = new List<int>();
		foreach (GDS_ClientDefine.GDS_ShopInterior row in GameData.GetInstance().DB_ShopInteriorDataMgr[_eType])
			list.Add(row.Costume);
		return list;
	}

	// a mouse prefab per mouse type, and an atlas per costume of the closet table
	static void Mice()
	{
		foreach (KeyValuePair<GDE_Mouse_Type, List<GDS_ClientDefine.GDS_ShopCloset>> item in GameData.GetInstance().DB_ShopClosetDataMgr)
		{
			// The wheel type gets no atlas and no mouse prefab.
			if (GDE_Mouse_Type.GDE_Wheel == item.Key)
				continue;

			foreach (GDS_ClientDefine.GDS_ShopCloset row in item.Value)
			{
				// Each costume row gets one atlas, named by GameDefine and registered under
				// Atlas/MouseAtlas/.
				string strAtlas = GameDefine.GetMouseAtlasName(item.Key, row.Costume);
				Build.Add<UIAtlas>(Build.Prefab(strAtlas, "Atlas/MouseAtlas/" + strAtlas));
			}

			string strName = GameDefine.GetMousePrefabName(item.Key);
			GameObject go = Build.Prefab(strName, "Prefab/MousePrefab/" + strName);
			Mouse mouse = Build.Add<Mouse>(go);

			UI_MouseInteraction touch = AnimObj(go, mouse, "AnimObj");
			// The position click tween sits on the mouse root, while the 0.25 s squash from (1.2,
			// 0.8) sits on the AnimObj child, so only the picture is squashed.
			Build.Set(touch, "ClickTween_Pos", Build.Tween<TweenPosition>(go));
			Build.Set(touch, "ClickTween_Scale", Build.Scale(touch.gameObject, 1.2f, 0.8f, 0.25f));

			WorkingObject_Special work = Build.Add<WorkingObject_Special>(go);
			Build.Set(work, "WorkingPosition", new Vector3(0f, -120f, 0f));
			// the special run plays on the whole mouse: WorkingObject_Special puts its object back at 0 0 on each enable
			Animation special = Build.Add<Animation>(go);
			// These are empty one-second clips, each added under its own name; the same strings
			// are set as StartAnimation and EndAnimation below.
			special.AddClip(new AnimationClip { name = "Mouse_Special_Start", length = 1f }, "Mouse_Special_Start");
			special.AddClip(new AnimationClip { name = "Mouse_Special_End", length = 1f }, "Mouse_Special_End");
			Build.Set(work, "SpecialAni", special);
			Build.Set(work, "StartAnimation", "Mouse_Special_Start");
			Build.Set(work, "EndAnimation", "Mouse_Special_End");
			PlayingObject play = Build.Add<PlayingObject>(go);
			// PlayingObject starts disabled, while WorkingObject_Special stays enabled.
			play.enabled = false;
			GameObject fall = Build.Go(go, "FallEffect");
			Build.Set(Build.Add<FallEffect>(fall), "FallingEffect", Build.Add<UITexture>(fall));
			Build.Set(play, "FallEffectObj", fall.GetComponent<FallEffect>());
			// StartPosition matches WorkingPosition at y = -120, and the special start sits lower
			// at y = -300.
			Build.Set(play, "StartPosition", new Vector3(0f, -120f, 0f));
			Build.Set(play, "SpecialStartPosition", new Vector3(0f, -300f, 0f));
		}
	}
}
