/*
 * Runs the game's startup and forwards calls to platform services. Start launches GameStart, which
 * sets the localization language, starts the intro alongside, and works through five loading
 * stages in order, waiting on TimeManager and then on the mouse and plant data coroutines. The
 * intro then calls OnEventGameStart, which hides it, marks the game as running, starts music and
 * may open the daily reward. The other methods pass ads, purchases, sharing, leaderboards and
 * cloud saves to static service classes, with a share flag as the only state kept between calls.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameManager : MonoSingleton<GameManager>
{
	[SerializeField] private Intro			IntroScene;

	/// <summary>
	/// SunSeed given by ReceiveShareReward when LocalDataManager still allows the daily share
	/// reward.
	/// </summary>
	const int SHARE_REWARD					= 15;
	/// <summary>
	/// Seconds CloudSave waits before handing the JSON to PlayService.
	/// </summary>
	const float CLOUD_TIME					= 3f;

	// Localization's name of each ELanguage
	static readonly string[] LANGUAGE		= { "Korea", "English", "Japan", "SimplifiedChinese", "TraditionalChinese" };

	private bool m_bInGame					= false;
	/// <summary>
	/// Set by Share and cleared by ReceiveShareReward, so one share is rewarded at most once.
	/// </summary>
	private bool m_bShared					= false;

	public bool NoBanner					{ get; set; }
	public bool NoDebuff					{ get; set; }
	public bool IsADShow					{ get; set; }

	public bool InGame()
	{
		return m_bInGame;
	}

	// Start
	void Start()
	{
		StartCoroutine(GameStart());
	}

	IEnumerator GameStart()
	{
		// The value from Language_Get, cast to int, must lie in 0–4 to index LANGUAGE; 1 selects
		// English.
		Localization.language = LANGUAGE[(int)MonoSingleton<LocalDataManager>.instance.Language_Get()];
		// Not awaited: the intro plays while loading goes on.
		StartCoroutine(IntroScene.StartIntro());

		IntroScene.SetStepString("Loading... (1/5)");
		while (false == MonoSingleton<TimeManager>.instance.IsDone)
			yield return null;

		IntroScene.SetStepString("Loading... (2/5)");
		PlayService.SignIn();
		GameData.GetInstance().Init_PlayerData();
		GameData.GetInstance().RefreshCurrencyData();

		IntroScene.SetStepString("Loading... (3/5)");
		MonoSingleton<UIManager>.instance.UI_Init();

		IntroScene.SetStepString("Loading... (4/5)");
		// Awaited, so plant data loading starts only after mouse data is done.
		yield return StartCoroutine(MonoSingleton<MouseManager>.instance.InitMouseData());

		IntroScene.SetStepString("Loading... (5/5)");
		yield return StartCoroutine(MonoSingleton<FarmManager>.instance.InitPlantData());

		IntroScene.LoadCompleate(OnEventGameStart);
	}

	void OnEventGameStart()
	{
		IntroScene.gameObject.SetActive(false);
		m_bInGame = true;

		MonoSingleton<SoundManager>.instance.PlayBGM();

		if (MonoSingleton<LocalDataManager>.instance.CanGetDailyReward())
		{
			MonoSingleton<UIManager>.instance.PopUpMgr.OpenDailyReward();
		}
	}

	public void GCCall()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	// Story
	public void SubtitleEvent(EventSubtitle.EventOther _event)
	{
		SubtitleEvent(_event, null);
	}

	public void SubtitleEvent(EventSubtitle.EventOther _event, Action _callback)
	{
		CreateSubtitle().Init(_event, _callback);
	}

	public void SubtitleEvent(GDE_Mouse_Type _type, Action _callback)
	{
		CreateSubtitle().Init(_type, _callback);
	}

	/// <summary>
	/// Parents the prefab under UIRoot.list[0]; with no root registered, this index throws.
	/// </summary>
	EventSubtitle CreateSubtitle()
	{
		return NGUITools.AddChild(UIRoot.list[0].gameObject, GameData.GetInstance().GetSubtitlePrefab()).GetComponent<EventSubtitle>();
	}

	public void OpeningEvent(Action _callback)
	{
		OpeningCutScene opening = NGUITools.AddChild(UIRoot.list[0].gameObject, GameData.GetInstance().GetOpeningPrefab()).GetComponent<OpeningCutScene>();
		opening.SetFinishEvent(_callback);
	}

	// AD
	public bool IsPreparedAD()
	{
		return AdService.IsPrepared();
	}

	public void RequestAD(Action<bool> _callback)
	{
		// With NoBanner set, the caller gets success at once and no ad is shown.
		if (NoBanner)
		{
			_callback(true);
			return;
		}

		IsADShow = true;
		AdService.ShowRewarded(_callback);
	}

	public void BannerAdShow()
	{
		AdService.ShowBanner();
	}

	public void BannerAdHide()
	{
		AdService.HideBanner();
	}

	// Billing
	public void BuyProduct(string _strProductId, Action<EPurchaserResult> _callback)
	{
		BillingService.Buy(_strProductId, delegate (bool _bPaid)
		{
			// A paid result of true gives Purchased; false gives Failed.
			_callback(_bPaid ? EPurchaserResult.Purchased : EPurchaserResult.Failed);
		});
	}

	public string GetProductPriceString(string _strProductId)
	{
		return BillingService.GetPriceString(_strProductId);
	}

	public void Restore()
	{
		BillingService.Restore();
	}

	// Share
	public void Share()
	{
		ShareService.SharePicture(Application.persistentDataPath + "/Snapshots/ImgShare.png");
		// Set right after the request; the share service's outcome isn't checked.
		m_bShared = true;
	}

	public bool ReceiveShareReward()
	{
		if (false == m_bShared)
			return false;

		// Cleared before the daily check, so a share made after the day's reward is spent pays
		// nothing.
		m_bShared = false;
		if (false == MonoSingleton<LocalDataManager>.instance.CanGetShareDailyReward())
			return false;

		MonoSingleton<LocalDataManager>.instance.ShareDailyReward_Set();
		GameData.GetInstance().AddData(CurrencyDataType.SunSeed, SHARE_REWARD);
		MonoSingleton<UIManager>.instance.CheckShareRewardEffect();
		return true;
	}

	// Google Play
	public void Btn_Game_Leaderboard()
	{
		PlayService.ShowLeaderboard();
	}

	public void Btn_Game_Achievement()
	{
		PlayService.ShowAchievements();
	}

	public void LeaderboardScore(int _iScore)
	{
		PlayService.ReportScore(_iScore);
	}

	public void CloudSaveProcess(Action _callback)
	{
		// The JSON is built now, before the CLOUD_TIME delay, so changes made during the wait
		// aren't saved.
		StartCoroutine(CloudSave(new UserDataJSON().SaveJSON(), _callback));
	}

	// the service answers after a while
	IEnumerator CloudSave(string _strJSON, Action _callback)
	{
		yield return new WaitForSeconds(CLOUD_TIME);
		PlayService.SaveCloud(_strJSON);

		if (null != _callback)
			_callback();
	}

	// the cloud copy replaces the local saves, and the game starts again from them
	public void CloudLoadProcess()
	{
		string strJSON = PlayService.LoadCloud();
		// An empty or absent cloud save leaves local data as it was.
		if (string.IsNullOrEmpty(strJSON))
		{
			Debug.Log("Cloud load : no save");
			return;
		}

		UserDataJSON userData = new UserDataJSON();
		userData.LoadJSON(strJSON);
		Debug.Log("Cloud load : saved " + userData.GetJSONTime());
		userData.JSONToLocal();
		PlayerPrefs.Save();

		SceneManager.LoadScene(0);
	}

	public void LocalPushSetting()
	{
		Debug.Log("LocalPush : " + (0 < GameData.GetInstance().OptionInfo[2] ? "on" : "off"));
	}
}
