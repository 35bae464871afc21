/*
 * Loads the game's data tables from Resources/GameData the first time GetInstance is called and
 * regroups several of them into lookup dictionaries. It then holds the player's run state: stored
 * electricity, per-second and per-tap output, currencies, buffs, one-time event flags and options.
 * Earnings are computed by multiplying base output by building buffs and food or water buffs,
 * added to stored electricity, and announced to the UI through static delegates. Init_PlayerData
 * must be called separately to read saved player values. The animation state set from wheel speed
 * decides whether poo may appear on the wheel.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using GDS_ClientDefine;
using GDS_ClientReader;

/// <summary>
/// Lazily created singleton: GetInstance builds it and loads the tables in one step, so every
/// accessor sees loaded data.
/// </summary>
class GameData
{
	/// <summary>
	/// Set only inside GetInstance; IsValid reads it without creating an instance.
	/// </summary>
	public static GameData gInstance = null;
	/// <summary>
	/// Starts at the enum's default value until ChangeAniSpeed first runs; CanPooOnWheel reads it.
	/// </summary>
	private EMouseWorkingState EAniType;

    #region Delegate
    // UI Event Delegate
    public static System.Action<string> OnEventChangeElectricity;
    /// <summary>
    /// These two carry no argument, so listeners must read the current values themselves, for
    /// example through GetString_ChargePerSec or GetString_ChargePerTap.
    /// </summary>
    public static System.Action OnEventChangeElectricity_Per_Sec;
    public static System.Action OnEventChangeElectricity_Per_Tap;

    public static System.Action<string> OnEventChangeCurrency_SunSeed;
    public static System.Action<string> OnEventChangeCurrency_Poo;
    public static System.Action<string> OnEventChangeCurrency_Sprout;
    #endregion Delegate

	/// <summary>
	/// Filled by InitDBData. The MouseLevel, ShopCloset, ShopInterior and Stock managers are set to
	/// null by Delete_TempData once their rows are copied into the dictionaries below, so after
	/// GetInstance returns only the dictionaries hold that data.
	/// </summary>
	public GDS_MouseAnimationMgr DB_MouseAnimationMgr = new GDS_MouseAnimationMgr();
	public GDS_MouseLevelMgr DB_MouseLevelMgr = new GDS_MouseLevelMgr();
	public GDS_ShopClosetMgr DB_ShopClosetMgr = new GDS_ShopClosetMgr();
	public GDS_ShopInteriorMgr DB_ShopInteriorMgr = new GDS_ShopInteriorMgr();
    public GDS_ShopEtcMgr DB_ShopEtcMgr = new GDS_ShopEtcMgr();
    public GDS_ArbeitMgr DB_ArbeitMgr = new GDS_ArbeitMgr();
    public GDS_StockMgr DB_StockMgr = new GDS_StockMgr();
    public GDS_PowerStationMgr DB_PowerStationMgr = new GDS_PowerStationMgr();
    public GDS_CuponMgr DB_CuponMgr = new GDS_CuponMgr();

    /// <summary>
    /// One entry per mouse type; GetMouseData reads from here rather than from DB_MouseLevelMgr.
    /// </summary>
    public Dictionary<GDE_Mouse_Type, GDS_MouseLevel>        DB_MouseDataMgr  = new Dictionary<GDE_Mouse_Type, GDS_MouseLevel>();
	/// <summary>
	/// Each list keeps ascending row id order, because the loaders visit ids from 1 upward.
	/// </summary>
	public Dictionary<GDE_Mouse_Type, List<GDS_ShopCloset>>  DB_ShopClosetDataMgr = new Dictionary<GDE_Mouse_Type, List<GDS_ShopCloset>>();
	public Dictionary<GDE_Interior_Type, List<GDS_ShopInterior>>  DB_ShopInteriorDataMgr = new Dictionary<GDE_Interior_Type, List<GDS_ShopInterior>>();
    public Dictionary<GDE_Stock_Type, List<GDS_Stock>>  DB_StockDataMgr = new Dictionary<GDE_Stock_Type, List<GDS_Stock>>();

    #region 게임 상수
    public int constant_MAX_Level                           = 1000000; //구현 : 1000000
    public int constant_MAX_WheelLevel                      = 100000000; //구현 : 100000000
    public int constant_PooTime                             = 300; // 구현 : 300 , 단위(초)
    /// <summary>
    /// Permil values are out of 1000, so 300 means 30 percent.
    /// </summary>
    public int constant_PooChancePermil                     = 300; // 구현 : 300 1~1000
    public int constant_CetShowTime                         = 300; // 구현 : 300 
    public int constant_SpiderShowTime                      = 500; // 구현 : 500 
    public int constant_SpiderHuntingTime                   = 10; // 구현 : 10
    public int constant_GoldPooPermil                       = 30; // 구현 : 30 1~1000
	
    public float constant_Farm_Step2_Hour                   = 3;
    public float constant_Farm_Step3_Hour                   = 3;
    public float constant_Farm_Step4_Hour                   = 3;

	public int constant_Farm_Step1_WaterCount				= 10;
	public int constant_Farm_Step1_PooCount					= 10;

	public int constant_Farm_Step2_WaterCount				= 15;
    public int constant_Farm_Step2_PooCount                 = 20;

    public int constant_Farm_Step3_WaterCount               = 20;
    public int constant_Farm_Step3_PooCount                 = 30;

    public int constant_Farm_Step4_WaterCount               = 25;
    public int constant_Farm_Step4_PooCount                 = 40;

    /// <summary>
    /// Upper bound, in seconds, on the time Charging_WaitingElectricity pays for; 1800 seconds is
    /// 30 minutes.
    /// </summary>
    public int constant_OutOfGameMaxChargeTime              = 1800; //30 분 - 초 단위

	public int constant_EnableLvForMeetNewChar              = 10;

	/// <summary>
	/// Read as minutes by ForceTutorialBuff, which passes it to AddMinutes.
	/// </summary>
	public int constant_TutorialBuffTime                    = 10;
	public int constant_DefaultBuffTime                     = 30;

	public int constant_StartArbeitLv                       = 50; // 50
	public int constant_StartPowerPlantLv                   = 100; 
	public int constant_StartFactoryLv                      = 100; 
	public int constant_StartLandmarkLv                     = 200; 

	public int constant_StartFarmmimg                       = 10; 

	public int constant_StartBowlTutorial                   = 10; 
    public int constant_StartCatTutorial                   = 20;
    public int constant_StartTutorial_TuiLevelUp            = 30; // 30
	public int constant_StartGachaTutorial                  = 5; 
    public int constant_StartMakeFriendsTutorial            = 10;

    public int constant_StartSpiderTutorial                 = 4; // 4
    
	public int constant_StartRequestAssessment              = 3;

	//허용 수치 몇 배수 이격되면 팔지 못하게 한다.
	public float constant_StockMaxMul                       = 1000;

	//개발자 모드 자동 레벨 상승 별 갯수
	public float constant_Tutorial_Make_Wheel_Lv            = 30;
	public float constant_Tutorial_Make_Tui_Lv              = 10;
    #endregion 게임 상수

    #region GameAtlas
    // Costume or Item ... Item Texture
    protected Dictionary<string, UIAtlas> ItemIconAtlas = new Dictionary<string, UIAtlas>(); // ItemIconAtlas
    #endregion GameAtlas

    #region Wheel Priceless Info
    // Wheel Diff
    private Quaternion qWheel = Quaternion.identity;
    #endregion

    #region Money Info
    /// <summary>
    /// BigData values are read and written as List&lt;long&gt; through GetData, Add, Sub and Mul.
    /// </summary>
    public BigData Electricity = new BigData();  // 현재 소지 전기량
    public BigData Electricity_Per_Sec = new BigData();  // 생산 / sec
    public BigData Electricity_Per_Tap = new BigData();  // 생산 / tap
    /// <summary>
    /// Shared scratch value; every method that uses it calls Clear first, so results from one call
    /// do not carry into the next.
    /// </summary>
    private BigData TempBigData = new BigData(); // 값 임시 저장용
    #endregion Money Info

    #region Player Info
    public PlayerBuffInfo BuffInfo = new PlayerBuffInfo();
    public CurrencyInfo CurrencyInfo = new CurrencyInfo();
    /// <summary>
    /// One flag per EEvent value, indexed by casting the enum to int; true means the one-time event
    /// has already happened.
    /// </summary>
    public bool[] EventInfo = new bool[29];
    /// <summary>
    /// Indexed by GDE_Option_Type cast to int.
    /// </summary>
    public int[] OptionInfo = new int[3]; // BGM EFFECT, CAMERA
    public float BGM_Volume = 0.5f;
    #endregion Player Info

    #region Interface Function
    /// <summary>
    /// Checks for an instance without creating one, unlike GetInstance.
    /// </summary>
    public static bool IsValid()
    {
        return (null == gInstance) ? false : true;
    }

    /// <summary>
    /// The first call also runs InitDBData, so the tables are loaded before any caller can use the
    /// instance.
    /// </summary>
    public static GameData GetInstance()
    {
        if (gInstance == null)
        {
            gInstance = new GameData();
            gInstance.InitDBData();
        }
        return gInstance;
    }

	private void LoadMouseDataMgr()
	{
		// Row ids run from 1 to Count, so the upper bound is Count + 1.
		for(int iIndex = 1; iIndex < DB_MouseLevelMgr.DataList.Count + 1; ++iIndex)
		{
            if(DB_MouseLevelMgr.DataList[iIndex] != null)
            {
                // Dictionary.Add throws if two rows share a MouseType, so each mouse type may
                // appear only once in the MouseLevel table.
                DB_MouseDataMgr.Add(DB_MouseLevelMgr.DataList[iIndex].MouseType, DB_MouseLevelMgr.DataList[iIndex]);
            }
		}
	}

	private void LoadClosetDataMgr()
	{
		for(int iIndex = 1; iIndex < DB_ShopClosetMgr.DataList.Count + 1; ++iIndex)
		{
			if(DB_ShopClosetMgr.DataList[iIndex] != null)
			{
				List<GDS_ShopCloset> list; 
				// Groups rows by mouse type. The first row of a type creates its list, and later
				// rows are appended in id order.
				if(DB_ShopClosetDataMgr.TryGetValue(DB_ShopClosetMgr.DataList[iIndex].MouseType, out list))
				{
					list.Add(DB_ShopClosetMgr.DataList[iIndex]);
				}
				else
				{
					list = new List<GDS_ShopCloset>();
					list.Add(DB_ShopClosetMgr.DataList[iIndex]);
					DB_ShopClosetDataMgr.Add(DB_ShopClosetMgr.DataList[iIndex].MouseType, list);
				}
			}
		}
	}

	private void LoadInteriorDataMgr()
	{
		for(int iIndex = 1; iIndex < DB_ShopInteriorMgr.DataList.Count + 1; ++iIndex)
		{
			if(DB_ShopInteriorMgr.DataList[iIndex] != null)
			{
				List<GDS_ShopInterior> list; 
				// Same grouping as the closet loader, keyed by interior type.
				if(DB_ShopInteriorDataMgr.TryGetValue(DB_ShopInteriorMgr.DataList[iIndex].InteriorType, out list))
				{
					list.Add(DB_ShopInteriorMgr.DataList[iIndex]);
				}
				else
				{
					list = new List<GDS_ShopInterior>();
					list.Add(DB_ShopInteriorMgr.DataList[iIndex]);
					DB_ShopInteriorDataMgr.Add(DB_ShopInteriorMgr.DataList[iIndex].InteriorType, list);
				}
			}
		}
	}

    private void LoadStockDataMgr()
    {
        for(int iIndex = 1; iIndex < DB_StockMgr.DataList.Count + 1; ++iIndex)
        {
            if(DB_StockMgr.DataList[iIndex] != null)
            {
                List<GDS_Stock> list;
                // Same grouping, keyed by stock type; GetStockData then scans the list for a mouse
                // type.
                if(DB_StockDataMgr.TryGetValue(DB_StockMgr.DataList[iIndex].StockType, out list))
                {
                    list.Add(DB_StockMgr.DataList[iIndex]);
                }
                else
                {
                    list = new List<GDS_Stock>();
                    list.Add(DB_StockMgr.DataList[iIndex]);
                    DB_StockDataMgr.Add(DB_StockMgr.DataList[iIndex].StockType, list);
                }
            }
        }
    }

    /// <summary>
    /// Drops the four managers whose rows now live in the lookup dictionaries. It must run after
    /// the Load*DataMgr calls, which read from these managers.
    /// </summary>
    private void Delete_TempData()
	{
		DB_MouseLevelMgr = null;
		DB_ShopClosetMgr = null;
		DB_ShopInteriorMgr = null;
        DB_StockMgr = null;
    }

    /// <summary>
    /// Indexes the manager's row collection directly by id.
    /// </summary>
    public GDS_PowerStation GetPowerStationData(int _iId)
    {
        return DB_PowerStationMgr.DataList[_iId];
    }
    public GDS_Arbeit GetArbeitData(int _iId)
    {
        return DB_ArbeitMgr.DataList[_iId];
    }

	/// <summary>
	/// Linear scan over ids 1 to Count that returns the first row matching both mouse type and
	/// costume, or null when none match.
	/// </summary>
	public GDS_MouseAnimation GetMouseAnimationData(GDE_Mouse_Type eType, int iCostume)
	{
		for (int iLoop = 1; iLoop < DB_MouseAnimationMgr.DataList.Count+1; iLoop++)
		{
            // Skips ids that have no row, so gaps in the id sequence are tolerated here.
            if (DB_MouseAnimationMgr.DataList.ContainsKey(iLoop) == false)
                continue;

            if (null != DB_MouseAnimationMgr.DataList[iLoop] && DB_MouseAnimationMgr.DataList[iLoop].MouseType == eType && DB_MouseAnimationMgr.DataList[iLoop].Costume == iCostume)
			{
				return DB_MouseAnimationMgr.DataList[iLoop];
			}
		}

		return  null;
	}
	public GDS_MouseLevel GetMouseData(GDE_Mouse_Type _eType)
	{
		GDS_MouseLevel mouseData = null;
        // Returns null when the mouse type has no row in the MouseLevel table.
        if (DB_MouseDataMgr.TryGetValue(_eType, out mouseData))
        {
            return mouseData;
        }
        return null;
    }
    /// <summary>
    /// Two-step lookup: the stock-type group is found first, then its first row whose MouseType
    /// matches is returned; it returns null if either step finds nothing.
    /// </summary>
    public GDS_Stock GetStockData(GDE_Mouse_Type _eMouseType, GDE_Stock_Type _eStockType)
    {
        List<GDS_Stock> stockList = null;
        if(GameData.GetInstance().DB_StockDataMgr.TryGetValue(_eStockType, out stockList))
        {
            for(int iIndex = 0; iIndex < stockList.Count; ++iIndex)
            {
                if(stockList[iIndex].MouseType == _eMouseType)
                {
                    return stockList[iIndex];
                }
            }
        }
        return null;
    }
       
	/// <summary>
	/// The tables must all be loaded before the grouping steps read them, and Delete_TempData must
	/// come last.
	/// </summary>
	public void InitDBData()
	{
		LoadManager(DB_MouseAnimationMgr, "MouseAnimation");
		LoadManager(DB_MouseLevelMgr, "MouseLevel");
		LoadManager(DB_ShopClosetMgr, "ShopCloset");
		LoadManager(DB_ShopInteriorMgr, "ShopInterior");
		LoadManager(DB_ShopEtcMgr, "ShopEtc");
		LoadManager(DB_ArbeitMgr, "Arbeit");
        LoadManager(DB_StockMgr, "Stock");
        LoadManager(DB_PowerStationMgr, "PowerStation");
        LoadManager(DB_CuponMgr, "Cupon");

        LoadMouseDataMgr();
		LoadClosetDataMgr();
		LoadInteriorDataMgr();
        LoadStockDataMgr();
        Delete_TempData();
	}



	/// <summary>
	/// When a resource is missing, this logs an error and returns false without calling
	/// LoadDataFromMemory, and InitDBData goes on to the next table.
	/// </summary>
	private bool LoadManager(GDS_ClientReader.GDS_ManagerReader Mgr, string resFile)
	{
		byte[] bytes = LoadToMemory(resFile);
		if(bytes != null)
		{
			Mgr.LoadDataFromMemory(bytes);
			return  true;
		}
		Debug.LogError("GameDB Error ==> " + resFile);
		return  false;
	}

	/// <summary>
	/// Logs on null or empty data but still returns it, so LoadManager makes the final decision.
	/// </summary>
	private byte[] LoadToMemory(string resourcefile)
	{
		byte[] bytes = LoadGameData_Bytes(resourcefile);

		if(bytes == null || bytes.Length <= 0)
		{
			Debug.LogError("GameDataBytes Load Error!!!");
		}
		return  bytes;
	}

	/// <summary>
	/// Null, empty and "None" names return null without touching Resources. Otherwise the TextAsset
	/// is loaded from Resources/GameData/&lt;name&gt;, and its raw bytes, or null, are returned.
	/// </summary>
	public byte[] LoadGameData_Bytes(string bytesName)
	{
		if(bytesName == null || bytesName == string.Empty || bytesName == "None")
		{
			return null;
		}

		TextAsset bytesFile = null;
		if(bytesFile != null)
		{
			return bytesFile.bytes;
		}

		bytesFile = Resources.Load<TextAsset>(string.Format("GameData/{0}", bytesName));
		if(bytesFile != null)
		{
			return bytesFile.bytes;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Loaded atlases are cached in ItemIconAtlas under the atlas name, so repeated requests for
	/// the same costume reuse one UIAtlas.
	/// </summary>
	public UIAtlas GetCostumeAtlas(GDE_Mouse_Type eType, int iCostumeID)
	{
		string name = GameDefine.GetMouseAtlasName(eType, iCostumeID);
		if(name == string.Empty) {
			return null;
		}

		if(ItemIconAtlas.ContainsKey(name) == true)
		{
			return ItemIconAtlas[name];
		}

		// The ".prefab" suffix is removed again by GetFileNameWithoutExtension, so "Name" becomes
		// "Name.prefab" and then "Name" again before the Resources path is built.
		string file = string.Format("{0}.prefab", name);
		UIAtlas item = null;
		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);
			// Loaded from Resources/Atlas/MouseAtlas/<name>, and the UIAtlas component is taken
			// from the loaded GameObject.
			item = Resources.Load<GameObject>(string.Format("Atlas/MouseAtlas/{0}", fileName)).GetComponent<UIAtlas>();
			ItemIconAtlas.Add(name, item);
			return  item;
		}

		return  null;
	}

	/// <summary>
	/// Not cached: each call loads from Resources/Prefab/MousePrefab and returns the prefab's Mouse
	/// component.
	/// </summary>
	public Mouse GetMousePrefab(GDE_Mouse_Type eType)
	{
		string name = GameDefine.GetMousePrefabName(eType);

		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.prefab", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<GameObject>(string.Format("Prefab/MousePrefab/{0}", fileName)).GetComponent<Mouse>();
		}

		return null;
	}

	/// <summary>
	/// Calls Resources.UnloadUnusedAssets before each load. Costume 3 resolves to
	/// Resources/Prefab/WheelPrefab/Wheel_3.
	/// </summary>
	public Texture GetWheelTexture(int _costume)
	{
		Resources.UnloadUnusedAssets();

		string name = string.Format("Wheel_{0}", _costume);
		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.png", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<Texture>(string.Format("Prefab/WheelPrefab/{0}", fileName));
		}

		return null;
	}


	/// <summary>
	/// Builds "&lt;name&gt;_&lt;frame&gt;", so ("Cook", 2) loads
	/// Resources/Prefab/ArbeitPrefab/Cook_2.
	/// </summary>
	public Texture GetArbeitTexture(string _strName, int _iAniCount)
	{
		string name = string.Format("{0}_{1}", _strName, _iAniCount);
		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.png", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<Texture>(string.Format("Prefab/ArbeitPrefab/{0}", fileName));
		}

		return null;
	}


	/// <summary>
	/// Costume 5 loads Resources/Prefab/BGPrefab/BG_5.
	/// </summary>
	public GameObject GetBGPrefab(int _iCostume)
	{
		Resources.UnloadUnusedAssets();

		string name = string.Format("BG_{0}", _iCostume);
		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.prefab", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<GameObject>(string.Format("Prefab/BGPrefab/{0}", fileName));
		}

		return null;
	}

	public GameObject GetFarmBGPrefab(int _iCostume)
	{
		Resources.UnloadUnusedAssets();

		string name = string.Format("FarmBG_{0}", _iCostume);
		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.prefab", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<GameObject>(string.Format("Prefab/FarmBGPrefab/{0}", fileName));
		}

		return null;
	}

	public Texture GetBowlTexture(int _costume, bool _front)
	{
		Resources.UnloadUnusedAssets();

		// The suffix picks the face: costume 2 gives bowl_2_F when front is true and bowl_2_B
		// otherwise.
		string name = _front == true ? string.Format("bowl_{0}_F", _costume) : string.Format("bowl_{0}_B", _costume);
		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.png", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<Texture>(string.Format("Prefab/BowlPrefab/{0}", fileName));
		}

		return null;
	}

	public Texture GetPotTexture(int _costume)
	{
		Resources.UnloadUnusedAssets();

		string name = string.Format("Pot_{0}", _costume);
		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.png", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<Texture>(string.Format("Prefab/FarmPotPrefab/{0}", fileName));
		}

		return null;
	}

	//프롤로그 - Opening cut scene
	public GameObject GetOpeningPrefab()
	{
		Resources.UnloadUnusedAssets();

        string name = "OpeningCutScene";
		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.prefab", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<GameObject>(string.Format("Prefab/OpeningPrefab/{0}", fileName));
		}

		return null;
	}


	//프롤로그 - 자막 이미지
	public Texture GetSubtitleTexture(string _strName)
	{
		Resources.UnloadUnusedAssets();

		string name = _strName;
		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.png", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<Texture>(string.Format("Prefab/SubtitlePrefab/{0}", fileName));
		}

		return null;
	}

	public GameObject GetSubtitlePrefab()
	{
		Resources.UnloadUnusedAssets();

		string name = "EventSubTitle";
		if(name == string.Empty) {
			return null;
		}

		string file = string.Format("{0}.prefab", name);

		if (file != string.Empty)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);

			return Resources.Load<GameObject>(string.Format("Prefab/SubtitlePrefab/{0}", fileName));
		}

		return null;
	}

    public GameObject GetLampPrefab(int _iCostume)
    {
        Resources.UnloadUnusedAssets();

        string name = string.Format("Lamp_{0}", _iCostume);
        if (name == string.Empty)
        {
            return null;
        }

        string file = string.Format("{0}.prefab", name);

        if (file != string.Empty)
        {
            string fileName = Path.GetFileNameWithoutExtension(file);

            return Resources.Load<GameObject>(string.Format("Prefab/LampPrefab/{0}", fileName));
        }

        return null;
    }
	#endregion Interface Function

	#region Getter / Setter

	/// <summary>
	/// Last state chosen by ChangeAniSpeed.
	/// </summary>
	public EMouseWorkingState GetAniType()
	{
		return EAniType;
	}

	/// <summary>
	/// Rotates about the Z axis only; Quaternion.Euler takes the angle in degrees.
	/// </summary>
	public void SetWheelQuaternion(float Z_Axis)
	{                                     
		qWheel = Quaternion.Euler(0,0,Z_Axis);
	}

	public Quaternion GetWheelQuaternion()
	{
		return qWheel;
	}
	#endregion Getter / Setter

	/// <summary>
	/// Poo is blocked in the three fastest states (Special, Run_Fast and Run); every walking state
	/// allows it.
	/// </summary>
	public bool CanPooOnWheel()
	{
		switch(GetAniType())
		{
		case EMouseWorkingState.Mouse_Working_Special:		return false; // Star
		case EMouseWorkingState.Mouse_Working_Run_Fast:		return false; // Dash
		case EMouseWorkingState.Mouse_Working_Run:			return false; // Run
		}

		return true;
	}
	/// <summary>
	/// The thresholds are strict and checked from fastest down. Speed 25 selects Run, speed exactly
	/// 20 falls through to Walk_Fastest, and 2.5 or below is Walk_Slow. The Run_Fast branch also
	/// asks the UI to clear poo from the wheel.
	/// </summary>
	public void ChangeAniSpeed(float fWheelSpeed)
	{
		if(50 < fWheelSpeed)		ChangeAni(EMouseWorkingState.Mouse_Working_Special);			// 별
		else if(30 < fWheelSpeed)	{ChangeAni(EMouseWorkingState.Mouse_Working_Run_Fast); MonoSingleton<UIManager>.instance.TryCleanUpPooOnWheel();}	// 빠른 달음
		else if(20 < fWheelSpeed)	ChangeAni(EMouseWorkingState.Mouse_Working_Run);			// 달리기
		else if(10.5 < fWheelSpeed)	ChangeAni(EMouseWorkingState.Mouse_Working_Walk_Fastest);	// 가장빠른	걸음
		else if(5.5 < fWheelSpeed)	ChangeAni(EMouseWorkingState.Mouse_Working_Walk_Fast);		// 빠른	걸음
		else if(2.5 < fWheelSpeed)	ChangeAni(EMouseWorkingState.Mouse_Working_Walk_Normal);	// 보통	걸음
		else					ChangeAni(EMouseWorkingState.Mouse_Working_Walk_Slow);		// 느린 걸음
	}

	private void ChangeAni(EMouseWorkingState eType)
	{
		EAniType = eType;	
	}

	/// <summary>
	/// Does nothing until TimeManager reports IsDone, because the expiry comes from its real time.
	/// Food and water buffs both get a 3.0 multiple expiring constant_TutorialBuffTime minutes from
	/// now. Both output events are then raised so the UI refreshes.
	/// </summary>
	public void ForceTutorialBuff()
	{
		if(!MonoSingleton<TimeManager>.instance.IsDone)
		{
			return;
		}
		DateTime t = MonoSingleton<TimeManager>.instance.GetRealTime;
		t = t.AddMinutes(constant_TutorialBuffTime);

		BuffInfo.UpdateBuff(EBuffType.Food, t, 3.0f, 0.0f);
		BuffInfo.UpdateBuff(EBuffType.Water, t, 3.0f, 0.0f);
        if (null != OnEventChangeElectricity_Per_Sec)
			OnEventChangeElectricity_Per_Sec.Invoke();

		if(null != OnEventChangeElectricity_Per_Tap)
			OnEventChangeElectricity_Per_Tap.Invoke();

		MonoSingleton<UIManager>.instance.BowlManager.ForceFoodChecker();
	}

	public string GetString_Electricity()
	{
		return Electricity.GetValString();
	}

	/// <summary>
	/// Multiplier = (Lamp_Buff + PowerStation_Buff) × 0.001, plus the water buff's Multiple while
	/// it is active, or plus 1.0 when it is not. Example: lamp 200, station 100, no water buff
	/// gives 0.3 + 1.0 = 1.3, and detail mode prints "(130%)".
	/// </summary>
	public string GetString_ChargePerTep(bool _bDetail = false)
	{
		TempBigData.Clear();
		TempBigData.Add(Electricity_Per_Tap.GetData());

		float mul = 0.0f;
		
		if(MonoSingleton<MouseManager>.instance.Lamp_Buff != 0 || MonoSingleton<MouseManager>.instance.PowerStation_Buff != 0)
		{	
			mul += (MonoSingleton<MouseManager>.instance.Lamp_Buff + MonoSingleton<MouseManager>.instance.PowerStation_Buff) * 0.001f;
		}

		if( false == BuffInfo.IsDone(EBuffType.Water))
		{			
            mul +=  BuffInfo.GetBuffInfo(EBuffType.Water).Multiple;
		}
        else
        {
            mul += 1.0f;
        }
        
		TempBigData.Mul(mul);
		if( _bDetail)
			return string.Format("{0}({1:f0}%)", TempBigData.GetValString(), mul*100);
		else
			return TempBigData.GetValString();
	}
	
	/// <summary>
	/// Same scheme as the tap version, using BG_Buff and the food buff. Charging_ElectricityPerSec
	/// applies the same multiplier when paying out.
	/// </summary>
	public string GetString_ChargePerSec(bool _bDetail = false)
	{
		TempBigData.Clear();
		TempBigData.Add(Electricity_Per_Sec.GetData());

		float mul = 0.0f;
		
		if(MonoSingleton<MouseManager>.instance.BG_Buff != 0)
		{	
            mul += (MonoSingleton<MouseManager>.instance.BG_Buff) * 0.001f;
		}

		if( false == BuffInfo.IsDone(EBuffType.Food))
		{			
            mul += BuffInfo.GetBuffInfo(EBuffType.Food).Multiple;
		} 
        else
        {
            mul += 1.0f;
        }
        
		TempBigData.Mul(mul);
		if( _bDetail)
			return string.Format("{0}({1:f0}%)", TempBigData.GetValString(), mul*100);
		else
			return TempBigData.GetValString();
	}

	/// <summary>
	/// Stored electricity, event flags, options, volume, currencies and buffs are all read here,
	/// separately from the tables loaded in GetInstance.
	/// </summary>
	public void Init_PlayerData()
	{
		List<long> L_data = new List<long>();
		MonoSingleton<LocalDataManager>.instance.Electricity_Get ( ref L_data );
		Electricity.Init(L_data);
		
		//EventInfo
		MonoSingleton<LocalDataManager>.instance.EventInfo_Get ( ref EventInfo );

        // Defaults of BGM on, effects on and camera 0 are assigned before OptionInfo_Get receives
        // the array by reference.
        OptionInfo[(int)GDE_Option_Type.Option_BGM] = 1;
        OptionInfo[(int)GDE_Option_Type.Option_Effect] = 1;
        OptionInfo[(int)GDE_Option_Type.Option_Camera] = 0;

		MonoSingleton<LocalDataManager>.instance.OptionInfo_Get ( ref OptionInfo );
		BGM_Volume = MonoSingleton<LocalDataManager>.instance.BGMVolumeInfo_Get();
        CurrencyInfo.LoadCurrencyInfo();
        //BuffInfo
        BuffInfo.LoadBuffInfo();
    }

	/// <summary>
	/// Removes or restores this mouse's cPower in the base per-second output, then notifies
	/// listeners. Debuffing and restoring should be paired so the total returns to where it was.
	/// </summary>
	public void Debuff_ElectricityPerSec(GDE_Mouse_Type _eType, bool _bDebuff)
	{
		MouseInfo info = MonoSingleton<MouseManager>.instance.GetMouseInfo(_eType);

		if( _bDebuff)
		{
			Electricity_Per_Sec.Sub(info.cPower.GetData());
		}else{
			Electricity_Per_Sec.Add(info.cPower.GetData());
		}

		if(null != OnEventChangeElectricity_Per_Sec)
			OnEventChangeElectricity_Per_Sec.Invoke();
	}
	
	public void AddElectricity_PerSec(List<long> _data)
	{
		Electricity_Per_Sec.Add(_data);

		if(null != OnEventChangeElectricity_Per_Sec)
			OnEventChangeElectricity_Per_Sec.Invoke();
	}
	public void AddElectricity_PerTap(List<long> _data)
	{
		Electricity_Per_Tap.Add(_data);
		
		if(null != OnEventChangeElectricity_Per_Tap)
			OnEventChangeElectricity_Per_Tap.Invoke();
	}
	
	/// <summary>
	/// An advertisement having just been shown consumes the flag and pays nothing. Absences under
	/// 30 seconds also pay nothing.
	/// </summary>
	public void Charging_WaitingElectricity(int _iSec)
	{
		if( MonoSingleton<GameManager>.instance.IsADShow)
		{
			MonoSingleton<GameManager>.instance.IsADShow = false;
			return;
		}
		
		if( _iSec < 30) 
		{
			return;
		}

		TempBigData.Clear();
		// Pays base per-second output times the elapsed seconds, capped at
		// constant_OutOfGameMaxChargeTime. For example, 5000 seconds pays for 1800; no buff
		// multiplier is applied here.
		TempBigData.Mul( Electricity_Per_Sec.GetData(), (_iSec < constant_OutOfGameMaxChargeTime ? _iSec:constant_OutOfGameMaxChargeTime));

		// The flag passed to the popup is true only when the absence exceeded 3600 seconds, even
		// though the paid time stops at the cap.
		MonoSingleton<UIManager>.instance.PopUpMgr.OpenOutofTimeReward(TempBigData.GetData(), 3600 < _iSec ? true : false);
	}
	
	/// <summary>
	/// Base per-second output times the given seconds, with no cap and no buff multiplier; the
	/// stored balance is left unchanged.
	/// </summary>
	public List<long> ChargingValue_LuckyBag(int _iSec)
	{
		TempBigData.Clear();
		TempBigData.Mul(Electricity_Per_Sec.GetData(), _iSec);
		
		return TempBigData.GetData();
	}

	/// <summary>
	/// Adds one second of multiplied output to stored electricity and sends the new formatted
	/// balance to listeners.
	/// </summary>
	public void Charging_ElectricityPerSec()
	{
		TempBigData.Clear();
		TempBigData.Add(Electricity_Per_Sec.GetData());

		float mul = 0.0f;
		
		if(MonoSingleton<MouseManager>.instance.BG_Buff != 0)
		{	
			mul += MonoSingleton<MouseManager>.instance.BG_Buff * 0.001f;
		}

		if( false == BuffInfo.IsDone(EBuffType.Food)) 
		{
            mul +=BuffInfo.GetBuffInfo(EBuffType.Food).Multiple;
		} else {
            mul += 1.0f;
        }
        
		TempBigData.Mul(mul);
		Electricity.Add(TempBigData.GetData());
		
		if(null != OnEventChangeElectricity)
			OnEventChangeElectricity(GetString_Electricity());
	}

	/// <summary>
	/// Adds one tap of output, multiplied by lamp, power station and water buffs, to stored
	/// electricity.
	/// </summary>
	public void Charging_ElectricityPerTep()
	{
		TempBigData.Clear();
		TempBigData.Add(Electricity_Per_Tap.GetData());
		
		float mul = 0.0f;
		
		if(MonoSingleton<MouseManager>.instance.Lamp_Buff != 0 || MonoSingleton<MouseManager>.instance.PowerStation_Buff != 0)
		{	
			mul += (MonoSingleton<MouseManager>.instance.Lamp_Buff + MonoSingleton<MouseManager>.instance.PowerStation_Buff) * 0.001f;
		}

		if( false == BuffInfo.IsDone(EBuffType.Water))
		{			
            mul +=  BuffInfo.GetBuffInfo(EBuffType.Water).Multiple;
		} else {
            mul += 1.0f;
        }

		TempBigData.Mul(mul);
		Electricity.Add(TempBigData.GetData());
		
		if(null != OnEventChangeElectricity)
			OnEventChangeElectricity(GetString_Electricity());
	} 

	/// <summary>
	/// Compares stored electricity against the given amount using BigData's Compare.
	/// </summary>
	public ECompareType CompareWithCurrentMoney(List<long> _compareData)
	{
		return Electricity.Compare(_compareData);
	}

	/// <summary>
	/// Subtracts the payment from stored electricity and sends the new formatted balance to
	/// listeners.
	/// </summary>
	public void MoneyPay(List<long> _payment)
	{
		Electricity.Sub(_payment);
		
		if(null != OnEventChangeElectricity)
			OnEventChangeElectricity(GetString_Electricity());
	}

	/// <summary>
	/// Adds the stock sale proceeds to stored electricity and notifies listeners.
	/// </summary>
	public void MoneySellStock(List<long> _stockMoney)
	{
		Electricity.Add(_stockMoney);
		
		if(null != OnEventChangeElectricity)
			OnEventChangeElectricity(GetString_Electricity());
	}
	
	/// <summary>
	/// Result describes the held amount relative to the request: holding 5 against a request of 8
	/// gives Low, and holding 8 against 5 gives High.
	/// </summary>
	public ECompareType CompareWithCurrencyData(CurrencyDataType _eType, ulong _uCount)
	{
		ulong currentCurrency = CurrencyInfo.GetData(_eType);
		if(currentCurrency < _uCount)
		{
			return  ECompareType.Low;
		}
		else if(_uCount < currentCurrency)
		{
			return  ECompareType.High;
		}
			
		return ECompareType.Equal;
	}

    public void AddData(CurrencyDataType _eType, int _iAdd)
    {
        CurrencyInfo.AddData(_eType, _iAdd);
    }

    /// <summary>
    /// Maps the table currency enum onto CurrencyInfo's own enum; any other value adds nothing.
    /// </summary>
    public void AddData(GDE_Currency_Type _eType, int _iAdd)
    {
        switch(_eType)
        {
            case GDE_Currency_Type.GDE_Currency_Poo:        CurrencyInfo.AddData(CurrencyDataType.Poo, _iAdd); break;
            case GDE_Currency_Type.GDE_Currency_SunSeed:    CurrencyInfo.AddData(CurrencyDataType.SunSeed, _iAdd); break;
            case GDE_Currency_Type.GDE_Currency_SunSprout:  CurrencyInfo.AddData(CurrencyDataType.Sprout, _iAdd); break;
        }
    }

    public bool SubData(CurrencyDataType _eType, int _iSub)
    {
        return CurrencyInfo.SubData(_eType, _iSub);
    }

	public void RefreshCurrencyData()
    {
        CurrencyInfo.RefreshCurrencyData();
	}

    /// <summary>
    /// True while the event's flag is still false, meaning the one-time cut scene has not yet been
    /// recorded.
    /// </summary>
    public bool NeedEvent(EEvent _id)//컷씬 1회성이벤트에
    {
        return EventInfo[(int)_id] ? false : true;
    }
    /// <summary>
    /// Marks the event as done and writes the whole flag array back to local storage on each call.
    /// </summary>
    public void SaveEventInfo(EEvent _id)//컷씬 1회성이벤트에
    {
        EventInfo[(int)_id] = true;
        MonoSingleton<LocalDataManager>.instance.EventInfo_Set(EventInfo);
    }

}
