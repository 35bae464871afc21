using UnityEngine;

// The playground's visitors and toys: the cat, the spider with its web, cocoon and lucky bag, the roulette popup's wheel, and each background's interaction zones.
public static class PlaygroundLife
{
	public static void Create(GameObject _ground)
	{
		Build.Set(Build.Find(_ground, "Cat").GetComponent<CatManager>(), "CatPrefab", Cat());

		GameObject spider = Build.Find(_ground, "Spider");
		spider.transform.localPosition = new Vector3(0f, 380f, 0f);
		Build.Set(spider.GetComponent<SpiderManager>(), "SpiderPrefab", Spider());
		Build.Set(spider.GetComponent<SpiderManager>(), "LuckBagPrefab", LuckyBag());
	}

	// the cat walks in from EndPos to StartPos; taps push it back towards EndPos
	static GameObject Cat()
	{
		GameObject go = Build.Prefab("Cat");
		UI_Cat cat = Build.Add<UI_Cat>(go);
		UITexture img = Build.Child<UITexture>(go, "CatObj");
		img.mainTexture = Resources.Load<Texture>("Cat/Cat");
		Build.Set(cat, "CatObj", img.gameObject);
		Build.Set(cat, "StartPos", new Vector3(-230f, -400f, 0f));
		Build.Set(cat, "EndPos", new Vector3(-600f, -400f, 0f));
		return go;
	}

	// the web across the top, the spider coming in from the right, and where it aims when it hunts
	static UI_Spider Spider()
	{
		GameObject go = Build.Prefab("Spider");
		UI_Spider spider = Build.Add<UI_Spider>(go);

		GameObject web = Build.Go(go, "Web");
		UITexture webImg = Build.Add<UITexture>(web);
		webImg.mainTexture = Resources.Load<Texture>("Spider/Web");
		Build.Set(spider, "WebObj", Build.Add<UI_SpiderWeb>(web));
		Build.Set(web.GetComponent<UI_SpiderWeb>(), "img_Web", webImg);

		GameObject body = Build.Go(go, "SpiderObj", 450f, 0f);
		UI_SpiderObject obj = Build.Add<UI_SpiderObject>(body);
		Build.Set(obj, "img_Spider", Build.Add<UITexture>(body));
		Build.Set(obj, "StandTextures", Textures("Spider/Stand_", 2));
		Build.Set(obj, "DownTextures", Textures("Spider/Down_", 2));
		Build.Set(obj, "AppearX", 450f);
		Build.Set(obj, "TargetPosObj", Build.Go(go, "TargetPos"));
		// a tap squashes it for a moment
		Build.Set(obj, "ClickTween", Build.Scale(body, 1.2f, 0.8f, 0.2f));
		Build.Set(spider, "SpiderObj", obj);

		GameObject cocoon = Build.Prefab("SpiderCocoon");
		UI_SpiderCocoon hanging = Build.Add<UI_SpiderCocoon>(cocoon);
		TweenRotation swing = Build.Tween<TweenRotation>(cocoon);
		swing.from = new Vector3(0f, 0f, -5f);
		swing.to = new Vector3(0f, 0f, 5f);
		swing.style = UITweener.Style.PingPong;
		UITexture thread = Build.Child<UITexture>(cocoon, "Thread");
		thread.mainTexture = Resources.Load<Texture>("Spider/Thread");
		Build.Set(hanging, "WebObj", thread);
		GameObject wrap = Build.Go(cocoon, "Cocoon");
		Build.Add<UITexture>(wrap).mainTexture = Resources.Load<Texture>("Spider/Cocoon");
		Build.Scale(wrap, 1.2f, 0.8f, 0.2f);
		Build.Set(hanging, "CocoonObj", Build.Add<Cocoon>(wrap));
		Build.Set(spider, "CocoonPrefeb", hanging);
		return spider;
	}

	static UI_LuckyBag LuckyBag()
	{
		GameObject go = Build.Prefab("LuckyBag");
		Build.Add<UISprite>(go).spriteName = "LuckyBag";
		UI_LuckyBag bag = Build.Add<UI_LuckyBag>(go);
		BoxCollider col = Build.Add<BoxCollider>(go);
		col.enabled = false;
		Build.Set(bag, "colLuckyBag", col);
		return bag;
	}

	// the roulette popup's parts: the cat's faces and slow-down clip, the eight items on the wheel (food or water), the ability's pop
	public static void Roulette(GameObject _go)
	{
		Build.Find(_go, "roulette_Ani").GetComponent<Roulette_CatAni>().CatFace = Textures("Roulette/CatFace_", 2);
		Build.Find(_go, "roulette_Ani/aniSlow").GetComponent<Animation>().AddClip(new AnimationClip { name = "Roulette_Slow", length = 1f }, "Roulette_Slow");

		GameObject wheel = Build.Find(_go, "WheelObj");
		UITexture[] items = new UITexture[8];
		for (int i = 0; i < items.Length; ++i)
		{
			items[i] = Build.Child<UITexture>(wheel, "Item" + i);
			items[i].transform.localRotation = Quaternion.Euler(0f, 0f, 45f * i);
		}
		Roulette_ItemImg itemImg = Build.Find(_go, "roulette_Item").GetComponent<Roulette_ItemImg>();
		Texture[] food = Textures("Roulette/Food_", 3);
		Texture[] water = Textures("Roulette/Water_", 3);
		Build.Set(itemImg, "imgTexture", new Texture[] { food[0], food[1], food[2], water[0], water[1], water[2] });
		Build.Set(itemImg, "Items", items);

		Build.Set(_go.GetComponent<UI_PopUp_Roulette>(), "AbliTweens", new TweenScale[] { Build.Scale(Build.Find(_go, "txtAbility"), 1.5f, 1.5f, 0.3f), Build.Scale(Build.Find(_go, "imgAbil"), 1.5f, 1.5f, 0.3f) });
	}

	// the interaction zones of a background, each shown while it plays: the tree's leaves shake (a mouse hides there),
	// the house's door opens (a mouse hides, then falls out), the bees swarm (a mouse is scared and falls); the tap and fall effects' art
	public static void Background(Background _bg, int _iCostume)
	{
		_bg.EffectTexture = Resources.Load<Texture>("BG/Effect_" + _iCostume);
		_bg.FallTexture = Resources.Load<Texture>("BG/Fall_" + _iCostume);

		GameObject tree = Build.Go(_bg.gameObject, "Tree", -240f, 130f, false);
		BG_Interaction_Tween treeZone = Build.Add<BG_Interaction_Tween>(tree);
		TweenRotation shake = Build.Tween<TweenRotation>(tree);
		shake.from = new Vector3(0f, 0f, 6f);
		shake.duration = 0.5f;
		shake.onFinished.Add(Build.Call(treeZone, "End"));
		Build.Set(treeZone, "Rot", shake);
		Zone(treeZone, CollisionType.Cercle, 100f, 0f, 0f, MouseWithBGInteractionType.Hide, 5f);

		GameObject house = Build.Go(_bg.gameObject, "House", 230f, 60f, false);
		BG_Interaction_Animation houseZone = Build.Add<BG_Interaction_Animation>(house);
		GameObject door = Build.Go(house, "Door");
		Animation ani = Build.Add<Animation>(door);
		ani.AddClip(new AnimationClip { name = "BG_Door", length = 1.5f }, "BG_Door");
		houseZone.AniName = "BG_Door";
		Build.Set(houseZone, "ani", ani);
		Build.Set(houseZone, "MainTexture", Build.Add<UITexture>(door));
		Zone(houseZone, CollisionType.Square, 0f, 90f, 110f, MouseWithBGInteractionType.HideAndFall, 3f);

		GameObject hive = Build.Go(_bg.gameObject, "Hive", -250f, 330f, false);
		BG_Interaction_Particle hiveZone = Build.Add<BG_Interaction_Particle>(hive);
		ParticleSystem bees = Build.Child<ParticleSystem>(hive, "Bees");
		bees.duration = 1.5f;
		Build.Set(hiveZone, "particleEffect", bees);
		Zone(hiveZone, CollisionType.Cercle, 60f, 0f, 0f, MouseWithBGInteractionType.FearAndFall, 2f);

		_bg.Interactions = new BG_Interaction[] { treeZone, houseZone, hiveZone };
		if (0 == _iCostume)
			_bg.Interactions = new BG_Interaction[] { treeZone, houseZone, hiveZone, Ambient(_bg) };
	}

	// the first background's ambient parts: night falls and lifts every 180 s, a butterfly flutters and a cloud drifts every 10 s,
	// and a puddle ripples while it is tapped or a mouse is let go in it
	static BG_Interaction Ambient(Background _bg)
	{
		GameObject night = Build.Go(_bg.gameObject, "Night");
		Build.Add<UITexture>(night).alpha = 0f;
		TweenAlpha dark = Build.Tween<TweenAlpha>(night);
		dark.from = 0f;
		dark.to = 0.6f;
		dark.duration = 5f;
		Build.Set(Build.Add<BG_EnvEffect>(night), "Effect", dark);

		GameObject butterfly = Build.Go(_bg.gameObject, "Butterfly", 150f, 200f);
		Build.Add<UITexture>(butterfly).mainTexture = Resources.Load<Texture>("BG/Butterfly");
		Animation flutter = Build.Add<Animation>(butterfly);
		flutter.AddClip(new AnimationClip { name = "BG_Butterfly", length = 2f }, "BG_Butterfly");
		BG_EnvAnimation idle = Build.Add<BG_EnvAnimation>(butterfly);
		idle.StartPos = butterfly.transform.localPosition;
		idle.AniClipName = "BG_Butterfly";
		Build.Set(idle, "Ani", flutter);

		GameObject cloud = Build.Go(_bg.gameObject, "Cloud", -200f, 500f);
		Build.Add<UITexture>(cloud).mainTexture = Resources.Load<Texture>("BG/Cloud");
		TweenPosition drift = Build.Tween<TweenPosition>(cloud);
		drift.from = cloud.transform.localPosition;
		drift.to = new Vector3(200f, 500f, 0f);
		drift.duration = 8f;
		Build.Set(Build.Add<BG_EnvTween>(cloud), "tween_Position", drift);

		GameObject puddle = Build.Go(_bg.gameObject, "Puddle", 250f, -300f, false);
		BG_Interaction_TextuerAni puddleZone = Build.Add<BG_Interaction_TextuerAni>(puddle);
		Build.Set(puddleZone, "AniObj", Build.Add<UITexture>(puddle));
		Build.Set(puddleZone, "textuers", Textures("BG/Puddle_", 3));
		Build.Set(puddleZone, "alpha", Build.Fade(puddle, 2f, puddleZone, "End"));
		Zone(puddleZone, CollisionType.Cercle, 60f, 0f, 0f, MouseWithBGInteractionType.Move, 2f);
		return puddleZone;
	}

	static void Zone(BG_Interaction _zone, CollisionType _eCollision, float _fD, float _fX, float _fY, MouseWithBGInteractionType _eMouse, float _fTime)
	{
		_zone.Type = BGObjType.SetActiveTrue;
		_zone.eCollision = _eCollision;
		_zone.CenterPos = _zone.transform.localPosition;
		_zone.D = _fD;
		_zone.X = _fX;
		_zone.Y = _fY;
		_zone.MouseInteraction = _eMouse;
		_zone.MouseInteractionTime = _fTime;
	}

	static Texture[] Textures(string _strPath, int _iCount)
	{
		Texture[] textures = new Texture[_iCount];
		for (int i = 0; i < _iCount; ++i)
			textures[i] = Resources.Load<Texture>(_strPath + i);
		return textures;
	}
}
