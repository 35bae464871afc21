/*
 * Keeps the runtime state of every mouse type, the wheel, interior decorations, costume and shop
 * purchases, stock, power plant and arbeit records, and turns mouse levels and buffs into
 * electricity output and upgrade prices. InitMouseData must run first as a coroutine: it rebuilds
 * the mouse and interior tables from LocalDataManager, spawns scene objects for owned mice,
 * recomputes power and prices, applies purchase flags and credits the time the game was closed,
 * and only then does IsLoaded report true. Every power change is pushed to GameData as per-tap
 * electricity for the wheel or per-second electricity for other mice, while interior and
 * power-plant buffs are kept as counters exposed through read-only properties. Update charges
 * electricity on a timer that fever and debuff modes change. Stock, power-plant, arbeit and
 * equipped-interior changes save themselves, while mouse data and the costume and shop purchase
 * lists are written only when their Save method is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using System;

/// <summary>
/// Reached as a singleton through MonoSingleton&lt;MouseManager&gt;.instance, a path that this
/// class also uses for itself in InitPurchaseSetting.
/// </summary>
public class MouseManager : MonoSingleton<MouseManager>
{
    /// <summary>
    /// Parent for every spawned mouse object; LoadMousePrefab attaches both new and reused mice
    /// under it and resets their local scale to one.
    /// </summary>
    [SerializeField]
    GameObject Mouse_Root;

    /// <summary>
    /// Holds one MouseInfo per type, including unowned types still at level 0 and the wheel;
    /// saving, power and price recalculation and object spawning all read from it.
    /// </summary>
    Dictionary<GDE_Mouse_Type, MouseInfo> mouseDataDic = new Dictionary<GDE_Mouse_Type, MouseInfo>();              // 현재 쥐 정보
    /// <summary>
    /// Contains only types that have a scene object, meaning owned mice other than the wheel,
    /// because LoadMousePrefab sends the wheel to the UI instead. GetMouseObjCount, the random
    /// picks, fear and jump therefore never involve the wheel or unowned mice.
    /// </summary>
    Dictionary<GDE_Mouse_Type, Mouse> mouseObjDic = new Dictionary<GDE_Mouse_Type, Mouse>();                        // 쥐 오브젝트

    /// <summary>
    /// Becomes true only at the very end of InitMouseData; before that the dictionaries, computed
    /// power and prices may still be partial.
    /// </summary>
    public bool IsLoaded()
    {
        return m_bLoaded;
    }

    /// <summary>
    /// Scratch values shared by the power, price and costume-buff calculations; every user clears
    /// them before use, so an intermediate result must be consumed before another calculation in
    /// this class runs.
    /// </summary>
    BigData CalTempData = new BigData();
    BigData CalFloatTempData = new BigData();

    /// <summary>
    /// Seconds accumulated since the last automatic charge; it is reset to zero on each charge.
    /// </summary>
    float m_fTime = 0;
    bool bFever = false;
    bool bDebuff = false;

    /// <summary>
    /// Gates SaveMouseData, so a save request that arrives before loading finishes writes nothing
    /// instead of a partial mouse list.
    /// </summary>
    bool m_bLoaded = false;

    #region _update_
    /// <summary>
    /// Runs only while GameManager reports being in game, and it also drives the UI manager's
    /// per-frame cycle, so disabling this component stops that cycle as well.
    /// </summary>
    private void Update()
    {
        if (MonoSingleton<GameManager>.instance.InGame())
        {
            MonoSingleton<UIManager>.instance.UpdateCycle();

            DefaultCharge();
        }
    }

    /// <summary>
    /// Switching fever on or off always clears debuff too, so a later SetDebuff(true) is needed to
    /// bring debuff back.
    /// </summary>
    public void SetFever(bool _bFever)
    {
        bFever = _bFever;
        bDebuff = false;
    }

    public void SetDebuff(bool _bDebuff)
    {
        bDebuff = _bDebuff;
    }

    /// <summary>
    /// Charge intervals in seconds; debuff takes priority over fever when both are set, and fever
    /// over the default. A minute therefore gives at most about 40 charges under debuff, 200 under
    /// fever and 60 otherwise.
    /// </summary>
    float m_fDefaultChargeTime = 1f;
    float m_fFeverChargeTime = 0.3f;
    float m_fDebuffChargeTime = 1.5f;
    private void DefaultCharge()
    {
        // Time is accumulated per frame and reset to zero rather than reduced by the interval, so
        // any overshoot past the threshold is discarded on each cycle.
        m_fTime += Time.deltaTime;

        if(m_fTime > (bDebuff ? m_fDebuffChargeTime : bFever ? m_fFeverChargeTime : m_fDefaultChargeTime))
        {
            m_fTime = 0;
            // One charge happens per interval; the floating charge text is shown only when
            // EffectPosObj has been assigned.
            GameData.GetInstance().Charging_ElectricityPerSec();


            if (null != EffectPosObj)
            {
                MonoSingleton<UIManager>.instance.TryCreateStringEffect(GameData.GetInstance().GetString_ChargePerSec(), EffectPosObj.transform.position, 50);
            }
        }
    }
    #endregion

    #region _data_make_
    /// <summary>
    /// Loading order matters and each step is awaited before the next; IsLoaded turns true only
    /// after the last step, which unlocks SaveMouseData.
    /// </summary>
    public IEnumerator InitMouseData()
    {
        // InitMouseInfo must come first because it fills mouseDataDic and the costume purchase
        // list that Calculation_Power reads to get each mouse's buff.
        yield return InitMouseInfo();
        yield return Calculation_Power();
        yield return Calculation_Price();
        yield return null;

        // The purchase flags need the shop list loaded in InitMouseInfo, and random play mode
        // needs the mouse objects spawned there.
        yield return InitPurchaseSetting();
        yield return InitMouseRandomMode();
        yield return InitPassedTime();
        yield return null;

        m_bLoaded = true;
    }

    /// <summary>
    /// MakeMouseInfo runs before MakeMouseObject because objects are spawned from the levels it
    /// loads; the purchase, stock, power-plant and arbeit lists are loaded afterwards and are used
    /// by later steps.
    /// </summary>
    IEnumerator InitMouseInfo()
    {
        MakeMouseInfo();
        MakeMouseObject();

        MakeInteriorObject();

        LoadShopEtcPurchaseData();
        LoadMouseCostumeData();
        LoadInteriorCostumeData();
        LoadStockBoughtData();
        LoadPowerPlantBoughtData();
        LoadArbeitData();
        yield return null;
    }

    /// <summary>
    /// Maps stored shop purchases to runtime flags: a RUMBA or DOGGY purchase sets both
    /// ThreeFriends and NoBanner, SANTA sets only ThreeFriends, NOADS sets only NoBanner, and
    /// NODEBUFF sets NoDebuff. Flags are only ever switched on here, never cleared.
    /// </summary>
    IEnumerator InitPurchaseSetting()
    {
        if (HasThreeFriendShopEtcPurchaseData())
        {
            MonoSingleton<MouseManager>.instance.ThreeFriends = true;
        }

        if (HasNoADsShopEtcPurchaseData())
        {
            MonoSingleton<GameManager>.instance.NoBanner = true;
            // The banner state is rechecked right after the flag is set, so the menu reflects it.
            MonoSingleton<UIManager>.instance.MenuInfomation.CheckBannerAD();
        }

        if (HasNoDebuffShopEtcPurchaseData())
        {
            MonoSingleton<GameManager>.instance.NoDebuff = true;
        }

        yield return null;
    }

    public void PurchaseVaildCheck(bool _hasThreeFriends)
    {

    }

    /// <summary>
    /// Puts about half of the spawned mice into random play mode: n - (int)(n * 0.5) is n/2 rounded
    /// up, so 5 mice give 5 - 2 = 3 picks. Picks come from GetRandomMouseObj and may repeat, so
    /// fewer distinct mice can end up in that mode. With exactly one mouse nothing changes; with
    /// zero the loop count is zero, so GetRandomMouseObj is never called on an empty dictionary.
    /// </summary>
    IEnumerator InitMouseRandomMode()
    {
        yield return null;

        if (1 != GetMouseObjCount())
        {
            int iPlayCount = GetMouseObjCount() - (int)(GetMouseObjCount() * 0.5f);

            for (int i = 0; i < iPlayCount; i++)
            {
                GetRandomMouseObj().SetRandomPlayMode();
            }
        }
    }

    /// <summary>
    /// Credits the offline period: the whole seconds between TimeManager's real time and the stored
    /// save time drive both poo creation and waiting electricity. If the save time is later than
    /// the real time, the difference is negative and MakePoo runs no turns, while the negative
    /// count is still passed to Charging_WaitingElectricity.
    /// </summary>
    IEnumerator InitPassedTime()
    {
        yield return null;

        System.DateTime CurTime = MonoSingleton<TimeManager>.instance.GetRealTime;
        System.DateTime LastTime = MonoSingleton<LocalDataManager>.instance.SaveTime_Get();

        System.TimeSpan DiffTime = CurTime.Subtract(LastTime);


        MakePoo((int)DiffTime.TotalSeconds);

        GameData.GetInstance().Charging_WaitingElectricity((int)DiffTime.TotalSeconds);
    }

    /// <summary>
    /// One poo turn is counted per constant_PooTime seconds, with the remainder dropped by integer
    /// division, and in each turn every spawned mouse rolls 0 to 999 against
    /// constant_PooChancePermil. Example: a PooTime of 60 and 150 s give 2 turns; with 4 mice that
    /// is 8 rolls, each succeeding one time in four at 250 per mille.
    /// </summary>
    public void MakePoo(int _iSec)
    {
        int iPooTurns = _iSec / GameData.GetInstance().constant_PooTime;
        // The count starts from the stored remaining poo minus what the UI already shows, so only
        // the poo not yet on screen is created.
        int remainPoo = MonoSingleton<LocalDataManager>.instance.RemainPooCount_Get() - MonoSingleton<UIManager>.instance.GetRemainPooCount();

        for (int i = 0; i < iPooTurns; i++)
        {
            for (int j = 0; j < GetMouseObjCount(); j++)
            {
                int val = UnityEngine.Random.Range(0, 1000);
                if (val < GameData.GetInstance().constant_PooChancePermil)
                {
                    remainPoo += 1;
                }
            }
        }

        // A start of zero or less with no successful rolls creates nothing.
        if(0 < remainPoo)
        {
            MonoSingleton<UIManager>.instance.TryCreateRandomPoos(remainPoo);
        }
    }

    /// <summary>
    /// With no saved data, all 16 types are created, and only the wheel and Tui start at level 1.
    /// Saved data is loaded as stored; a list shorter than 16 gets Rat, Chinchilla and Capybara
    /// appended, which assumes those three are exactly the ones missing, because Dictionary.Add
    /// throws on a key already present.
    /// </summary>
    void MakeMouseInfo()
    {
        List<MouseData> mouseDataList = new List<MouseData>();
        MonoSingleton<LocalDataManager>.instance.MouseInfo_Get(ref mouseDataList);

        if (0 == mouseDataList.Count)
        {
            CreateMouseInfo(GDE_Mouse_Type.GDE_Wheel, true);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Tui, true);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Rui);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Squirrel);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_GoldenHamster);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_GuineaPig);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Mice);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_DwarfHamster);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Roboroboski);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Hedgehog);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Gerbil);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Rabbit);

            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Rat);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Chinchilla);
            CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Capybara);
        }
        else
        {
            for (int i = 0; mouseDataList.Count > i; i++)
            {
                LoadMouseInfo(mouseDataList[i]);
            }

            if (16 > mouseDataList.Count)
            {
                CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Rat);
                CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Chinchilla);
                CreateMouseInfo(GDE_Mouse_Type.GDE_Mouse_Capybara);
            }
        }
    }

    /// <summary>
    /// Leaves cPower and cCurrency empty, since Calculation_Power and Calculation_Price fill them
    /// during InitMouseData. _bDefault decides whether the type starts owned at level 1 or unowned
    /// at level 0.
    /// </summary>
    void CreateMouseInfo(GDE_Mouse_Type _type, bool _bDefault = false)
    {
        MouseInfo info = new MouseInfo();
        info.type = _type;
        info.iLv = _bDefault ? 1 : 0;
        info.iCostum = 0;
        info.dbData = GameData.GetInstance().GetMouseData(_type);

        mouseDataDic.Add(_type, info);
    }

    /// <summary>
    /// The table power and price seeded here are replaced during InitMouseData, because
    /// Calculation_Power clears cPower and Calculation_Price clears cCurrency before recomputing
    /// them.
    /// </summary>
    void LoadMouseInfo(MouseData _data)
    {
        GDS_ClientDefine.GDS_MouseLevel dbData = GameData.GetInstance().GetMouseData(_data.type);

        MouseInfo info = new MouseInfo();
        info.type = _data.type;
        info.iLv = _data.iLv;
        info.iCostum = _data.iCostum;
        info.cPower.Add(dbData.Power);
        info.cCurrency.Add(dbData.Price, dbData.Price_Unit);
        info.dbData = dbData;

        mouseDataDic.Add(_data.type, info);
    }
    #endregion

    #region _mouse_costume_data_
    /// <summary>
    /// Owned mouse costumes as type and costume-number pairs; costume 0 is the default entry that
    /// each type receives, and AddMouseCostumePurchaseData skips a pair that is already present.
    /// </summary>
    List<MouseCostumeData> mouseCostume_PurchaseList = new List<MouseCostumeData>();
    /// <summary>
    /// Loaded entries are matched back to their closet table row by type and costume number, so
    /// that dbData and its Buff are available for the power calculation; an entry with no matching
    /// row is left unchanged, and GetMouseCostumeBuffValue logs an error if its dbData is null.
    /// </summary>
    void LoadMouseCostumeData()
    {
        MonoSingleton<LocalDataManager>.instance.MouseCostumePurchaseInfo_Get(ref mouseCostume_PurchaseList);

        if (0 == mouseCostume_PurchaseList.Count)
        {
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Wheel);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Tui);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Rui);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Squirrel);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_GoldenHamster);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_GuineaPig);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Mice);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_DwarfHamster);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Roboroboski);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Hedgehog);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Gerbil);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Rabbit);

            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Rat);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Chinchilla);
            AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Capybara);
        }
        else
        {
            List<GDS_ClientDefine.GDS_ShopCloset> tempList = null;
            for (int i = 0; i < mouseCostume_PurchaseList.Count; i++)
            {
                if(GameData.GetInstance().DB_ShopClosetDataMgr.TryGetValue(mouseCostume_PurchaseList[i].type, out tempList))
                {
                    for(int j = 0 ; j < tempList.Count ; j++)
                    {
                        if(tempList[j].Costume == mouseCostume_PurchaseList[i].costume)
                        {
                            mouseCostume_PurchaseList[i].dbData = tempList[j];
                        }
                    }
                }
            }

            // A missing default Rat costume is taken to mean the three later types have no entries
            // yet, so all three defaults are added; AddMouseCostumePurchaseData skips any that
            // already exist.
            if (!HasMouseCostume(GDE_Mouse_Type.GDE_Mouse_Rat, 0))
            {
                AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Rat);
                AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Chinchilla);
                AddMouseCostumePurchaseData(GDE_Mouse_Type.GDE_Mouse_Capybara);
            }
        }
    }

    /// <summary>
    /// Adds one owned costume only if the closet table has a row for it; duplicates and unknown
    /// costume numbers are ignored. For any costume other than 0, the Buff (per mille) is applied
    /// at once: the gain is the current cPower times Buff * 0.001 and is added both to the mouse
    /// and to GameData's per-tap (wheel) or per-second total. Example: a cPower of 2000 and a Buff
    /// of 50 add 100. The list is not saved here; SaveMouseCostumePurchaseData does that.
    /// </summary>
    public void AddMouseCostumePurchaseData(GDE_Mouse_Type _type, int _iCostume = 0)
    {
        if (HasMouseCostume(_type, _iCostume)) return;

        List<GDS_ClientDefine.GDS_ShopCloset> tempList = null;
        if (GameData.GetInstance().DB_ShopClosetDataMgr.TryGetValue(_type, out tempList))
        {
            for (int i = 0; i < tempList.Count; ++i)
            {
                if (tempList[i].Costume == _iCostume)
                {
                    MouseCostumeData tempData = new MouseCostumeData();
                    tempData.type = _type;
                    tempData.costume = _iCostume;
                    tempData.dbData = tempList[i];

                    mouseCostume_PurchaseList.Add(tempData);

                    if(0 != _iCostume)
                    {
                        MouseInfo info = GetMouseInfo(_type);
                        if (null != info)
                        {
                            info.iBuffVal += tempData.dbData.Buff;

                            CalTempData.Clear();
                            CalTempData.Add(info.cPower.GetData());
                            CalTempData.Mul((long)tempData.dbData.Buff * 0.001f);
                            info.cPower.Add(CalTempData.GetData());

                            if (_type == GDE_Mouse_Type.GDE_Wheel)
                            {
                                GameData.GetInstance().AddElectricity_PerTap(CalTempData.GetData());
                            }
                            else
                            {
                                GameData.GetInstance().AddElectricity_PerSec(CalTempData.GetData());
                            }
                        }
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Looks only in Tui's closet table and returns true when any row flagged IsSet == 1 is owned,
    /// using that row's own MouseType for the ownership lookup.
    /// </summary>
    public bool HasSetItemData()
    {
        List<GDS_ClientDefine.GDS_ShopCloset> tempList = null;
        if (GameData.GetInstance().DB_ShopClosetDataMgr.TryGetValue(GDE_Mouse_Type.GDE_Mouse_Tui, out tempList))
        {
            for (int i = 0; i < tempList.Count; ++i)
            {
                if (1 == tempList[i].IsSet && HasMouseCostume(tempList[i].MouseType, tempList[i].Costume))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Takes the first row in _type's closet table that has IsSet == 1; if it is not yet owned, it
    /// is added and its Buff is applied as in AddMouseCostumePurchaseData, and then it is equipped
    /// either way. Set rows after the first one are never reached because of the break.
    /// </summary>
    public void AddMouseCostumePurchaseData_ForSetItem(GDE_Mouse_Type _type)
    {
        List<GDS_ClientDefine.GDS_ShopCloset> tempList = null;
        if (GameData.GetInstance().DB_ShopClosetDataMgr.TryGetValue(_type, out tempList))
        {
            for (int i = 0; i < tempList.Count; ++i)
            {
                if (1 == tempList[i].IsSet)
                {
                    if (!HasMouseCostume(tempList[i].MouseType, tempList[i].Costume))
                    {
                        MouseCostumeData tempData = new MouseCostumeData();
                        tempData.type = _type;
                        tempData.costume = tempList[i].Costume;
                        tempData.dbData = tempList[i];

                        mouseCostume_PurchaseList.Add(tempData);
                        MouseInfo info = GetMouseInfo(_type);
                        if (null != info)
                        {
                            info.iBuffVal += tempData.dbData.Buff;

                            CalTempData.Clear();
                            CalTempData.Add(info.cPower.GetData());
                            CalTempData.Mul((long)tempData.dbData.Buff * 0.001f);
                            info.cPower.Add(CalTempData.GetData());

                            if (_type == GDE_Mouse_Type.GDE_Wheel)
                            {
                                GameData.GetInstance().AddElectricity_PerTap(CalTempData.GetData());
                            }
                            else
                            {
                                GameData.GetInstance().AddElectricity_PerSec(CalTempData.GetData());
                            }
                        }
                    }

                    // Equipping happens even when the costume was already owned, so a repeated
                    // call only re-equips it.
                    TryChangeCostume(tempList[i].MouseType, tempList[i].Costume);
                    break;
                }
            }
        }
    }
    #endregion _mouse_costume_data_

    #region _shop_etc_data_
    /// <summary>
    /// Serialized so Unity can set it from the scene; InitPurchaseSetting also turns it on from
    /// purchases. When it is on, OnProcessUpGrade sends first purchases of special mice through the
    /// regular money path instead of charging SunSeed.
    /// </summary>
    [SerializeField]
    bool threefriends = false;
    public bool ThreeFriends { get { return threefriends; } set { threefriends = value; } }

    /// <summary>
    /// RUMBA, DOGGY and SANTA each count as having the three friends; the method returns on the
    /// first matching purchase.
    /// </summary>
    public bool HasThreeFriendShopEtcPurchaseData()
    {
        if (0 < ShopEtcData_PurchaseList.Count)
        {
            for (int i = 0; i < ShopEtcData_PurchaseList.Count; ++i)
            {
                switch(ShopEtcData_PurchaseList[i].Id)
                {
                    case (int)GDECommon.ShopEtc.RUMBA:
                        return true;
                    case (int)GDECommon.ShopEtc.DOGGY:
                        return true;
                    case (int)GDECommon.ShopEtc.SANTA:
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// RUMBA, DOGGY and NOADS each count as removing banners.
    /// </summary>
    public bool HasNoADsShopEtcPurchaseData()
    {
        if (0 < ShopEtcData_PurchaseList.Count)
        {
            for (int i = 0; i < ShopEtcData_PurchaseList.Count; ++i)
            {
                switch (ShopEtcData_PurchaseList[i].Id)
                {
                    case (int)GDECommon.ShopEtc.RUMBA:
                        return true;
                    case (int)GDECommon.ShopEtc.DOGGY:
                        return true;
                    case (int)GDECommon.ShopEtc.NOADS:
                        return true;
                }
            }
        }
        return false;
    }

    public bool HasNoDebuffShopEtcPurchaseData()
    {
        if (0 < ShopEtcData_PurchaseList.Count)
        {
            for (int i = 0; i < ShopEtcData_PurchaseList.Count; ++i)
            {
                switch (ShopEtcData_PurchaseList[i].Id)
                {
                    case (int)GDECommon.ShopEtc.NODEBUFF:
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only the first purchase with the id is checked; with _bCheckTier set, its IsCurrentTier
    /// result decides, otherwise any match returns true.
    /// </summary>
    public bool HasShopEtcPurchaseData(int _iID, bool _bCheckTier)
    {
        for (int i = 0; i < ShopEtcData_PurchaseList.Count; i++)
        {
            if (ShopEtcData_PurchaseList[i].Id == _iID)
            {
                return (_bCheckTier) ? ShopEtcData_PurchaseList[i].IsCurrentTier() : true;
            }
        }
        return false;
    }

    #region _ShopEtc_Data_

    List<ShopEtcData> ShopEtcData_PurchaseList = new List<ShopEtcData>();

    void LoadShopEtcPurchaseData()
    {
        MonoSingleton<LocalDataManager>.instance.ShopEtcPurchaseInfo_Get(ref ShopEtcData_PurchaseList);
    }

    /// <summary>
    /// Appends without checking for an existing entry with the same id and without saving;
    /// SaveShopEtcPurchaseData has to be called to store it.
    /// </summary>
    public void AddShopEtcPurchaseData(int _iID)
    {
        ShopEtcData tempData = new ShopEtcData(_iID);
        ShopEtcData_PurchaseList.Add(tempData);
    }

    public void SaveShopEtcPurchaseData()
    {
        MonoSingleton<LocalDataManager>.instance.ShopEtcPurchaseInfo_Set(ShopEtcData_PurchaseList);
    }
    #endregion _ShopEtc_Data_

    #endregion

    #region _interior_costume_data_
    /// <summary>
    /// Owned interior costumes per slot type; what is equipped on each slot is tracked separately
    /// in InteriorDataDic.
    /// </summary>
    List<InteriorCostumeData> interiorCostume_PurchaseList = new List<InteriorCostumeData>();

    /// <summary>
    /// Running sums of the Buff values of owned interior costumes per slot, plus the sum over
    /// bought power plants; in this class they only ever grow, and they are exposed as read-only
    /// properties.
    /// </summary>
    public int BG_Buff { get { return bg_buff; } }
    int bg_buff = 0;
    public int Bowl_Buff { get { return bowl_buff; } }
    int bowl_buff = 0;
    public int Poo_Buff { get { return poo_buff; } }
    int poo_buff = 0;
    public int Lamp_Buff { get { return lamp_buff; } }
    int lamp_buff = 0;
    public int PowerStation_Buff { get { return powerstation_buff; } }
    int powerstation_buff = 0;
    /// <summary>
    /// Empty data gets the default costume 0 for all four slots. Otherwise each entry is linked to
    /// its table row and its Buff is added to the counter of its slot; Poo and Lamp get default
    /// entries if they are absent, while BG and Bowl do not.
    /// </summary>
    void LoadInteriorCostumeData()
    {
        MonoSingleton<LocalDataManager>.instance.InteriorCostumePurchaseInfo_Get(ref interiorCostume_PurchaseList);

        if (0 == interiorCostume_PurchaseList.Count)
        {
            AddInteriorCostumePurchaseData(GDE_Interior_Type.GDE_Interior_BG);
            AddInteriorCostumePurchaseData(GDE_Interior_Type.GDE_Interior_Bowl);
            AddInteriorCostumePurchaseData(GDE_Interior_Type.GDE_Interior_Poo);
            AddInteriorCostumePurchaseData(GDE_Interior_Type.GDE_Interior_Lamp);
        }
        else
        {
            bool bhasPoo = false;
            bool bhasLamp = false;
            List<GDS_ClientDefine.GDS_ShopInterior> tempList = null;
            for (int i = 0; i < interiorCostume_PurchaseList.Count; i++)
            {
                switch(interiorCostume_PurchaseList[i].type)
                {
                    case GDE_Interior_Type.GDE_Interior_Poo:
                        bhasPoo = true;
                        break;
                    case GDE_Interior_Type.GDE_Interior_Lamp:
                        bhasLamp = true;
                        break;
                }

                if (GameData.GetInstance().DB_ShopInteriorDataMgr.TryGetValue(interiorCostume_PurchaseList[i].type, out tempList))
                {
                    for (int j = 0; j < tempList.Count; ++j)
                    {
                        if (tempList[j].Costume == interiorCostume_PurchaseList[i].costume)
                        {
                            interiorCostume_PurchaseList[i].dbData = tempList[j];

                            switch (tempList[j].InteriorType)
                            {
                                case GDE_Interior_Type.GDE_Interior_BG:
                                    bg_buff += interiorCostume_PurchaseList[i].dbData.Buff;
                                    break;
                                case GDE_Interior_Type.GDE_Interior_Bowl:
                                    bowl_buff += interiorCostume_PurchaseList[i].dbData.Buff;
                                    break;
                                case GDE_Interior_Type.GDE_Interior_Poo:
                                    poo_buff += interiorCostume_PurchaseList[i].dbData.Buff;
                                    break;
                                case GDE_Interior_Type.GDE_Interior_Lamp:
                                    lamp_buff += interiorCostume_PurchaseList[i].dbData.Buff;
                                    break;
                            }
                        }
                    }
                }
            }

            if (!bhasPoo)
            {
                AddInteriorCostumePurchaseData(GDE_Interior_Type.GDE_Interior_Poo);
            }

            if (!bhasLamp)
            {
                AddInteriorCostumePurchaseData(GDE_Interior_Type.GDE_Interior_Lamp);
            }
        }
    }

    /// <summary>
    /// Adds an owned interior costume when its table row exists; duplicates are ignored. A nonzero
    /// Buff raises the slot counter, a BG change raises the per-second change event and a Lamp
    /// change the per-tap one, while Bowl and Poo raise no event. The list is not saved here;
    /// SaveInteriorCostumePurchaseData does that.
    /// </summary>
    public void AddInteriorCostumePurchaseData(GDE_Interior_Type _type, int _iCostume = 0)
    {
        if (HasInteriorCostume(_type, _iCostume)) return;

        List<GDS_ClientDefine.GDS_ShopInterior> tempList;
        if (GameData.GetInstance().DB_ShopInteriorDataMgr.TryGetValue(_type, out tempList))
        {
            for (int i = 0; i < tempList.Count; ++i)
            {
                if (tempList[i].Costume == _iCostume)
                {
                    InteriorCostumeData _data = new InteriorCostumeData();
                    _data.type = _type;
                    _data.costume = _iCostume;
                    _data.dbData = tempList[i];

                    if (0 != _data.dbData.Buff)
                    {
                        switch (_data.type)
                        {
                            case GDE_Interior_Type.GDE_Interior_BG:
                                bg_buff += _data.dbData.Buff;
                                if (null != GameData.OnEventChangeElectricity_Per_Sec)
                                {
                                    GameData.OnEventChangeElectricity_Per_Sec();
                                }
                                break;
                            case GDE_Interior_Type.GDE_Interior_Bowl:
                                bowl_buff += _data.dbData.Buff;
                                break;
                            case GDE_Interior_Type.GDE_Interior_Poo:
                                poo_buff += _data.dbData.Buff;
                                break;
                            case GDE_Interior_Type.GDE_Interior_Lamp:
                                lamp_buff += _data.dbData.Buff;
                                if (null != GameData.OnEventChangeElectricity_Per_Tap)
                                {
                                    GameData.OnEventChangeElectricity_Per_Tap();
                                }
                                break;
                        }
                    }

                    interiorCostume_PurchaseList.Add(_data);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Takes the first row in _type's interior table with IsSet == 1, adds it with the same buff
    /// and event handling as AddInteriorCostumePurchaseData if it is not yet owned, and stops after
    /// that row.
    /// </summary>
    public void AddInteriorCostumePurchaseData_ForSetItem(GDE_Interior_Type _type)
    {
        List<GDS_ClientDefine.GDS_ShopInterior> tempList;
        if (GameData.GetInstance().DB_ShopInteriorDataMgr.TryGetValue(_type, out tempList))
        {
            for (int i = 0; i < tempList.Count; ++i)
            {
                if (1 == tempList[i].IsSet)
                {
                    if (!HasInteriorCostume(tempList[i].InteriorType, tempList[i].Costume))
                    {
                        InteriorCostumeData _data = new InteriorCostumeData();
                        _data.type = _type;
                        _data.costume = tempList[i].Costume;
                        _data.dbData = tempList[i];

                        if (0 != _data.dbData.Buff)
                        {
                            switch (_data.type)
                            {
                                case GDE_Interior_Type.GDE_Interior_BG:
                                    bg_buff += _data.dbData.Buff;
                                    if (null != GameData.OnEventChangeElectricity_Per_Sec)
                                    {
                                        GameData.OnEventChangeElectricity_Per_Sec();
                                    }
                                    break;
                                case GDE_Interior_Type.GDE_Interior_Bowl:
                                    bowl_buff += _data.dbData.Buff;
                                    break;
                                case GDE_Interior_Type.GDE_Interior_Poo:
                                    poo_buff += _data.dbData.Buff;
                                    break;
                                case GDE_Interior_Type.GDE_Interior_Lamp:
                                    lamp_buff += _data.dbData.Buff;
                                    if (null != GameData.OnEventChangeElectricity_Per_Tap)
                                    {
                                        GameData.OnEventChangeElectricity_Per_Tap();
                                    }
                                    break;
                            }
                        }

                        interiorCostume_PurchaseList.Add(_data);
                    }

                    // The costume is equipped, shown and saved through TryInteriorCostume whether
                    // it was just added or already owned.
                    TryInteriorCostume(tempList[i].InteriorType, tempList[i].Costume);
                    break;
                }
            }
        }
    }
    #endregion
    #region _interior_deco_data
    /// <summary>
    /// The costume number currently equipped on each interior slot, which is what SaveInteriorData
    /// writes.
    /// </summary>
    Dictionary<GDE_Interior_Type, InteriorData> InteriorDataDic = new Dictionary<GDE_Interior_Type, InteriorData>();

    /// <summary>
    /// Anchor for the charge text shown in DefaultCharge; when it is unassigned, no text is shown.
    /// </summary>
    [SerializeField]
    GameObject EffectPosObj;

    /// <summary>
    /// Spawns objects only for owned types (level above 0), each wearing its saved costume;
    /// LoadMousePrefab sends the wheel to the UI instead.
    /// </summary>
    void MakeMouseObject()
    {
        // 쥐 갯수만큼 오브젝트 생성
        foreach (KeyValuePair<GDE_Mouse_Type, MouseInfo> _item in mouseDataDic)
        {
            if (null == _item.Value || 0 >= _item.Value.iLv) continue;
            LoadMousePrefab(_item.Key, _item.Value.iCostum);
        }
    }

    /// <summary>
    /// Builds the equipped-slot table from saved data, or from four defaults at costume 0, adds Poo
    /// and Lamp if they are missing, and then pushes each slot's costume to the UI. A saved list
    /// that holds the same type twice would make the Dictionary.Add in CreatInteriorData throw.
    /// </summary>
    void MakeInteriorObject()
    {
        List<InteriorData> interiorDataList = new List<InteriorData>();
        MonoSingleton<LocalDataManager>.instance.InteriorInfo_Get(ref interiorDataList);

        if (0 == interiorDataList.Count)
        {
            CreatInteriorData(GDE_Interior_Type.GDE_Interior_BG);
            CreatInteriorData(GDE_Interior_Type.GDE_Interior_Bowl);
            CreatInteriorData(GDE_Interior_Type.GDE_Interior_Poo);
            CreatInteriorData(GDE_Interior_Type.GDE_Interior_Lamp);
        }
        else
        {
            bool bhasPoo = false;
            bool bhasLamp = false;
            for (int i = 0; i< interiorDataList.Count; i++)
            {

                switch (interiorDataList[i].type)
                {
                    case GDE_Interior_Type.GDE_Interior_Poo:
                        bhasPoo = true;
                        break;
                    case GDE_Interior_Type.GDE_Interior_Lamp:
                        bhasLamp = true;
                        break;
                }

                CreatInteriorData(interiorDataList[i].type, interiorDataList[i].iCostum);
            }

            if (!bhasPoo)
            {
                CreatInteriorData(GDE_Interior_Type.GDE_Interior_Poo);
            }

            if (!bhasLamp)
            {
                CreatInteriorData(GDE_Interior_Type.GDE_Interior_Lamp);
            }
        }

        foreach (KeyValuePair<GDE_Interior_Type, InteriorData> _item in InteriorDataDic)
        {
            if (null != _item.Value)
            {
                switch (_item.Value.type)
                {
                    case GDE_Interior_Type.GDE_Interior_BG:
                        MonoSingleton<UIManager>.instance.TryChangeBGCostume(_item.Value.iCostum);
                        break;
                    case GDE_Interior_Type.GDE_Interior_Bowl:
                        MonoSingleton<UIManager>.instance.TryChangeBowlCostume(_item.Value.iCostum);
                        break;
                    case GDE_Interior_Type.GDE_Interior_Poo:
                        MonoSingleton<UIManager>.instance.TryChangePooCostume(_item.Value.iCostum);
                        break;
                    case GDE_Interior_Type.GDE_Interior_Lamp:
                        MonoSingleton<UIManager>.instance.TryChangeLampCostume(_item.Value.iCostum);
                        break;
                }
            }    
        }
    }

    void CreatInteriorData(GDE_Interior_Type _eType, int _iCostume = 0)
    {
        InteriorData _data = new InteriorData();
        _data.type = _eType;
        _data.iCostum = _iCostume;

        InteriorDataDic.Add(_data.type, _data);
    }

    /// <summary>
    /// Equips a costume on a slot and shows it without checking ownership; saving and the window
    /// refresh run even when the slot is not in the dictionary.
    /// </summary>
    public void TryInteriorCostume(GDE_Interior_Type _eType, int _iCostume)
    {
        InteriorData _data;
        if (InteriorDataDic.TryGetValue(_eType, out _data))
        {
            _data.iCostum = _iCostume;

            switch (_eType)
            {    
                case GDE_Interior_Type.GDE_Interior_BG:
                    MonoSingleton<UIManager>.instance.TryChangeBGCostume(_iCostume);
                    break;
                case GDE_Interior_Type.GDE_Interior_Bowl:
                    MonoSingleton<UIManager>.instance.TryChangeBowlCostume(_iCostume);
                    break;
                case GDE_Interior_Type.GDE_Interior_Poo:
                    MonoSingleton<UIManager>.instance.TryChangePooCostume(_iCostume);
                    break;
                case GDE_Interior_Type.GDE_Interior_Lamp:
                    MonoSingleton<UIManager>.instance.TryChangeLampCostume(_iCostume);
                    break;
            }
        }

        SaveInteriorData();

        MonoSingleton<UIManager>.instance.WindowRefresh();
    }
    #endregion

    #region _save_data_
    /// <summary>
    /// Writes new InteriorData objects holding only type and costume, one per non-null slot.
    /// </summary>
    public void SaveInteriorData()
    {
        List<InteriorData> saveData = new List<InteriorData>();

        foreach (KeyValuePair<GDE_Interior_Type, InteriorData> _item in InteriorDataDic)
        {
            if (null != _item.Value)
            {
                InteriorData data = new InteriorData();
                data.type = _item.Value.type;
                data.iCostum = _item.Value.iCostum;

                saveData.Add(data);
            }
        }
        MonoSingleton<LocalDataManager>.instance.InteriorInfo_Set(saveData);
    }

    public void SaveInteriorCostumePurchaseData()
    {
        MonoSingleton<LocalDataManager>.instance.InteriorCostumePurchaseInfo_Set(interiorCostume_PurchaseList);
    }

    public void SaveMouseCostumePurchaseData()
    {
        MonoSingleton<LocalDataManager>.instance.MouseCostumePurchaseInfo_Set(mouseCostume_PurchaseList);
    }

    /// <summary>
    /// Stores type, level and costume for every mouse, owned or not; power and price are not
    /// stored, because InitMouseData recalculates them.
    /// </summary>
    public void SaveMouseData()
    {
        if (!m_bLoaded)
            return;

        List<MouseData> saveData = new List<MouseData>();

        foreach (KeyValuePair<GDE_Mouse_Type, MouseInfo> _item in mouseDataDic)
        {
            if (null != _item.Value)
            {
                MouseData data = new MouseData();
                data.type = _item.Value.type;
                data.iLv = _item.Value.iLv;
                data.iCostum = _item.Value.iCostum;

                saveData.Add(data);
            }
        }

        MonoSingleton<LocalDataManager>.instance.MouseInfo_Set(saveData);
    }
    #endregion _save_data_

    #region _mouse_create_
    /// <summary>
    /// The wheel has no scene object, so only its UI costume changes. For other types an existing
    /// object is re-skinned and re-parented under Mouse_Root; otherwise the prefab from GameData is
    /// instantiated as a child of Mouse_Root, skinned and registered in mouseObjDic, so each type
    /// gets at most one object.
    /// </summary>
    void LoadMousePrefab(GDE_Mouse_Type _type, int _iCustume)
    {
        if (GDE_Mouse_Type.GDE_Wheel == _type)
        {
            MonoSingleton<UIManager>.instance.TryChangeWheelCostume(_iCustume);
            return;
        }

        Mouse tempMouse;
        if (mouseObjDic.TryGetValue(_type, out tempMouse))
        {
            tempMouse.InitMouseSprite(_type, _iCustume);
            tempMouse.transform.parent = Mouse_Root.transform;
            tempMouse.transform.localScale = Vector3.one;
        }
        else
        {
            tempMouse = GameData.GetInstance().GetMousePrefab(_type);

            if (null == tempMouse)
            {
                Debug.LogError(string.Format("MousePrefab Load Error {0}", _type.ToString()));
            }

            // NGUITools.AddChild instantiates the prefab under Mouse_Root, and the Mouse component
            // is then taken from the new instance rather than from the prefab.
            tempMouse = NGUITools.AddChild(Mouse_Root.gameObject, tempMouse.gameObject).GetComponent<Mouse>();
            tempMouse.InitMouseSprite(_type, _iCustume);
            tempMouse.transform.localScale = Vector3.one;

            mouseObjDic.Add(_type, tempMouse);
        }
    }
    #endregion _mouse_create_

    #region _buy_stockBought
    List<StockBoughtData> StockBoughtDataList = new List<StockBoughtData>();

    void LoadStockBoughtData()
    {
        MonoSingleton<LocalDataManager>.instance.StockBoughtInfo_Get(ref StockBoughtDataList);
    }

    void SaveStockBoughtData()
    {
        MonoSingleton<LocalDataManager>.instance.StockBoughtInfo_Set(StockBoughtDataList);
    }

    /// <summary>
    /// Buying adds a record stamped with TimeManager's real time only if none exists for the id, so
    /// buying again keeps the original time; selling removes the first record with the id. The list
    /// is saved in both cases.
    /// </summary>
    public void ChangeStockBoughtData(int _iId, bool _bBuy)
    {
        if (_bBuy)
        {
            if (null == FindStockBoughtData(_iId))
            {
                StockBoughtData tempData = new StockBoughtData();
                tempData.Id = _iId;
                tempData.timeBought = MonoSingleton<TimeManager>.instance.GetRealTime;

                StockBoughtDataList.Add(tempData);
            }
        }
        else
        {
            for (int i = 0; i < StockBoughtDataList.Count; ++i)
            {
                if (StockBoughtDataList[i].Id == _iId)
                {
                    StockBoughtDataList.RemoveAt(i);
                    break;
                }
            }
        }

        SaveStockBoughtData();
    }

    /// <summary>
    /// Linear search that returns null when no record has the id.
    /// </summary>
    public StockBoughtData FindStockBoughtData(int _iId)
    {
        for (int i = 0; i < StockBoughtDataList.Count; ++i)
        {
            if (StockBoughtDataList[i].Id == _iId)
            {
                return StockBoughtDataList[i];
            }
        }

        return null;
    }
    #endregion _buy_stockBought

    #region _poewr_plant_data_
    List<PowerPlantBoughtData> PowerPlantBoughtDataList = new List<PowerPlantBoughtData>();

    /// <summary>
    /// Rebuilds powerstation_buff from the bought ids; an id with no table row adds nothing.
    /// </summary>
    void LoadPowerPlantBoughtData()
    {
        MonoSingleton<LocalDataManager>.instance.PowerPlantBoughtInfo_Get(ref PowerPlantBoughtDataList);

        for (int i = 0; i < PowerPlantBoughtDataList.Count; ++i)
        {
            GDS_ClientDefine.GDS_PowerStation data = GameData.GetInstance().GetPowerStationData(PowerPlantBoughtDataList[i].Id);
            if (null != data)
            {
                powerstation_buff += data.Buff;
            }
        }
    }

    void SavePowerPlantBouthData()
    {
        MonoSingleton<LocalDataManager>.instance.PowerPlantBoughtInfo_Set(PowerPlantBoughtDataList);
    }

    /// <summary>
    /// Does nothing for an id that was already bought. Otherwise the record is saved first, and the
    /// buff is added and the per-tap change event raised only when the table row exists.
    /// </summary>
    public void BuyPowerPlant(int _iId)
    {
        if (null == FindPowerPlantBoughtData(_iId))
        {
            PowerPlantBoughtData tempData = new PowerPlantBoughtData();
            tempData.Id = _iId;

            PowerPlantBoughtDataList.Add(tempData);
            SavePowerPlantBouthData();

            GDS_ClientDefine.GDS_PowerStation data = GameData.GetInstance().GetPowerStationData(tempData.Id);

            if(null != data)
            {
                powerstation_buff += data.Buff;

                if (null != GameData.OnEventChangeElectricity_Per_Tap)
                {
                     GameData.OnEventChangeElectricity_Per_Tap();
                }
            }
        }
    }

    public PowerPlantBoughtData FindPowerPlantBoughtData(int _iId)
    {
        for (int i = 0; i < PowerPlantBoughtDataList.Count; ++i)
        {
            if (PowerPlantBoughtDataList[i].Id == _iId)
            {
                return PowerPlantBoughtDataList[i];
            }
        }

        return null;
    }
    #endregion _power_plant_data_

    #region _arbeit_data_

    List<ArbeitData> ArbeitDataList = new List<ArbeitData>();

    /// <summary>
    /// Sets every record's start time to DateTime.MinValue; this is stored only when
    /// ChangeArbeitData next saves the list.
    /// </summary>
    public void ArbeitDataTimeChange()
    {
        for (int i = 0; i < ArbeitDataList.Count; i++)
        {
            ArbeitDataList[i].StartTime = System.DateTime.MinValue;
        }
    }

    void LoadArbeitData()
    {
        MonoSingleton<LocalDataManager>.instance.ArbeitInfo_Get(ref ArbeitDataList);
    }

    void SaveArbeitData()
    {
        MonoSingleton<LocalDataManager>.instance.ArbeitInfo_Set(ArbeitDataList);
    }

    /// <summary>
    /// Starting creates a record with Count 0, or restarts an existing one at the current real
    /// time. Stopping applies only to a record that is running: it clears Doing and increments
    /// Count, so a repeated stop does not count twice. The list is saved in every case, even when
    /// nothing changed.
    /// </summary>
    public void ChangeArbeitData(int _iId, bool _bStart)
    {
        ArbeitData tempData = FindArbeitData(_iId);

        if(_bStart)
        {
            if (null == tempData)
            {
                tempData = new ArbeitData();
                tempData.Id = _iId;
                tempData.StartTime = MonoSingleton<TimeManager>.instance.GetRealTime;
                tempData.Doing = true;
                tempData.Count = 0;

                ArbeitDataList.Add(tempData);
            }
            else
            {
                tempData.StartTime = MonoSingleton<TimeManager>.instance.GetRealTime;
                tempData.Doing = true;
            }
        }
        else
        {
            if(null != tempData && tempData.Doing)
            {
                tempData.Doing = false;
                tempData.Count++;
            }
        }

        SaveArbeitData();
    }

    public ArbeitData FindArbeitData(int _iId)
    {
        for (int i = 0; i < ArbeitDataList.Count; ++i)
        {
            if (ArbeitDataList[i].Id == _iId)
            {
                return ArbeitDataList[i];
            }
        }

        return null;
    }
    #endregion _arbeit_data

    #region _calculate_math_
    /// <summary>
    /// Result holders returned by Calculation_Power(MouseInfo, int), Calculation_AllPrice and
    /// Calculation_Price; each call clears and refills the same instance, so a caller must use the
    /// value before the next call.
    /// </summary>
    BigData power = new BigData();
    BigData allPrice = new BigData();
    BigData price = new BigData();
    /// <summary>
    /// Level multiplier applied to the table base power: 0 at level 0, 1 at level 1, and (1 + 2 +
    /// ... + lv - 1) * 0.3 + 1 above that. Level 2 gives (3 - 1) * 0.3 + 1 = 1.6 and level 3 gives
    /// (6 - 1) * 0.3 + 1 = 2.5, so reaching level n adds 0.3 * n.
    /// </summary>
    double Cal_MulPower(int _iLv)
    {
        if (0 == _iLv) return 0;

        if (1 < _iLv)
        {
            double temp = Cal_Sum_OneToVal(_iLv) - 1;

            return temp * 0.3 + 1;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Returns 1 + 2 + ... + n using integer arithmetic split by parity so that the halving is
    /// exact: n = 4 gives 4 + 3 * 2 = 10, and n = 5 gives 5 + 4 * 2 + 2 = 15. Values below 1 log a
    /// message and return 0.
    /// </summary>
    long Cal_Sum_OneToVal(long _lVal)
    {
        if(1 > _lVal)
        {
            Debug.Log("Cal_Sum_OneToVal() Error value");
            return 0;
        }

        long sum = 0;

        if(0 == (_lVal % 2))
        {
            sum = _lVal + ((_lVal - 1) * ((long)(_lVal * 0.5)));
        }
        else
        {
            sum = _lVal + (_lVal - 1) * ((long)((_lVal - 1) * 0.5)) + (long)((_lVal - 1) * 0.5);
        }

        return sum;
    }

    /// <summary>
    /// Returns define + define * val + 30 * (1 + 2 + ... + val), with the same parity split as
    /// Cal_Sum_OneToVal; define 10 and val 3 give 10 + 30 + 30 * 6 = 220.
    /// </summary>
    long Cal_Power(long _ulDefine, long _ulVal)
    {
        long paragraph = 0;

        if (0 == (_ulVal % 2))
        {
            paragraph = _ulVal + ((_ulVal - 1) * ((long)(_ulVal * 0.5)));
        }
        else
        {
            paragraph = _ulVal + (_ulVal - 1) * ((long)((_ulVal - 1) * 0.5)) + (long)((_ulVal - 1) * 0.5);
        }

        return _ulDefine + (_ulDefine * _ulVal) + (30 * paragraph);
    }

    #region _power_
    /// <summary>
    /// Startup pass over every type: it sets iBuffVal from the owned costumes, rebuilds cPower from
    /// the table power, the level multiplier and the buff, and adds the result to GameData's
    /// per-tap (wheel) or per-second total. Level-0 types get a multiplier of 0, so their cPower
    /// stays empty.
    /// </summary>
    IEnumerator Calculation_Power()
    {
        foreach (KeyValuePair<GDE_Mouse_Type, MouseInfo> _item in mouseDataDic)
        {
            if (null != _item.Value)
            {
                _item.Value.iBuffVal = GetMouseCostumeBuffValue(_item.Key);
                GDS_ClientDefine.GDS_MouseLevel DBMouseLevel = GameData.GetInstance().GetMouseData(_item.Key);

                CalTempData.Clear();
                CalTempData.Add(DBMouseLevel.Power);

                CalFloatTempData.Clear();
                CalFloatTempData.Add(DBMouseLevel.Power);

                // The integer part of the multiplier is applied to CalTempData through the long
                // Mul, and the fractional part to CalFloatTempData through the float Mul; both are
                // combined in cPower, so level 3 (2.5) becomes base * 2 plus base * 0.5.
                double MulVal = Cal_MulPower(_item.Value.iLv);

                long IntVal = (long)MulVal;
                float FloatVal = (float)(MulVal - IntVal);

                CalFloatTempData.Mul(FloatVal);

                _item.Value.cPower.Clear();

                if (0 < IntVal)
                {
                    _item.Value.cPower.Mul(CalTempData.GetData(), IntVal);
                }

                if (0 < FloatVal)
                {
                    _item.Value.cPower.Add(CalFloatTempData.GetData());
                }

                // iBuffVal is in per mille, so 150 adds 15% of the levelled power on top.
                if (0 != _item.Value.iBuffVal)
                {
                    CalTempData.Clear();
                    CalTempData.Add(_item.Value.cPower.GetData());
                    CalTempData.Mul((long)_item.Value.iBuffVal * 0.001f);

                    _item.Value.cPower.Add(CalTempData.GetData());
                }

                if (_item.Value.type == GDE_Mouse_Type.GDE_Wheel)
                {			
					GameData.GetInstance().AddElectricity_PerTap(_item.Value.cPower.GetData());
                }
                else
                {
                    GameData.GetInstance().AddElectricity_PerSec(_item.Value.cPower.GetData());
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Recomputes one mouse the same way as the startup pass, but it uses the iBuffVal already set
    /// on the info, and it adds the full new cPower to GameData rather than the difference from the
    /// old value.
    /// </summary>
    public void Calculation_AllPower(ref MouseInfo _mouseInfo)
    {
        GDS_ClientDefine.GDS_MouseLevel DBMouseLevel = GameData.GetInstance().GetMouseData(_mouseInfo.type);

        CalTempData.Clear();
        CalTempData.Add(DBMouseLevel.Power);

        CalFloatTempData.Clear();
        CalFloatTempData.Add(DBMouseLevel.Power);

        double MulVal = Cal_MulPower(_mouseInfo.iLv);

        long IntVal = (long)MulVal;
        float FloatVal = (float)(MulVal - IntVal);

        CalFloatTempData.Mul(FloatVal);


        _mouseInfo.cPower.Clear();

        if (0 < IntVal)
        {
            _mouseInfo.cPower.Mul(CalTempData.GetData(), IntVal);
        }
        
        if (0 < FloatVal)
        {
           _mouseInfo.cPower.Add(CalFloatTempData.GetData());
        }

        if (0 != _mouseInfo.iBuffVal)
        {
            CalTempData.Clear();
            CalTempData.Add(_mouseInfo.cPower.GetData());
            CalTempData.Mul((long)_mouseInfo.iBuffVal * 0.001f);

            _mouseInfo.cPower.Add(CalTempData.GetData());
        }

        if (_mouseInfo.type == GDE_Mouse_Type.GDE_Wheel)
        {
			GameData.GetInstance().AddElectricity_PerTap(_mouseInfo.cPower.GetData());
        }
        else
        {
            GameData.GetInstance().AddElectricity_PerSec(_mouseInfo.cPower.GetData());
        }
    }

    /// <summary>
    /// Power gained by raising the mouse from its current level by _iUpLv: the table power times
    /// (Cal_MulPower(lv + up) - Cal_MulPower(lv)), plus the per-mille buff on that gain. Example:
    /// from level 1 to 3 the factor is 2.5 - 1 = 1.5, so a base of 100 with buff 100 gives 150 + 15
    /// = 165. UpGrade_Mouse has to call it before raising iLv.
    /// </summary>
    public BigData Calculation_Power(MouseInfo _mouseInfo, int _iUpLv)
    {
        power.Clear();

        CalTempData.Clear();
        CalTempData.Add(_mouseInfo.dbData.Power);

        CalFloatTempData.Clear();
        CalFloatTempData.Add(_mouseInfo.dbData.Power);

        double MulVal = Cal_MulPower(_mouseInfo.iLv + _iUpLv) - Cal_MulPower(_mouseInfo.iLv);

        long IntVal = (long)MulVal;
        float FloatVal = (float)(MulVal - IntVal);

        CalFloatTempData.Mul(FloatVal);

        if (0 < IntVal)
        {
            power.Mul(CalTempData.GetData(), IntVal);
        }
        if (0 < FloatVal)
        {
            power.Add(CalFloatTempData.GetData());
        }



        if (0 != _mouseInfo.iBuffVal)
        {
            CalTempData.Clear();
            CalTempData.Add(power.GetData());
            CalTempData.Mul((long)_mouseInfo.iBuffVal * 0.001f);

            power.Add(CalTempData.GetData());
        }

        return power;
    }
    #endregion _power_

    /// <summary>
    /// Sets each mouse's cCurrency to the price of its next single level, starting from its current
    /// level.
    /// </summary>
    IEnumerator Calculation_Price()
    {
        foreach (KeyValuePair<GDE_Mouse_Type, MouseInfo> _item in mouseDataDic)
        {
            if (null != _item.Value)
            {
                _item.Value.cCurrency.Clear();
                _item.Value.cCurrency.Add(Calculation_Price(_item.Value, _item.Value.iLv, 1).GetData());
            }
        }

        yield return null;
    }

    /// <summary>
    /// Returns allPrice filled from the price of _iTotalUpLv levels starting at the current level;
    /// allPrice is cleared and refilled on every call.
    /// </summary>
    public BigData Calculation_AllPrice(MouseInfo _mouseinfo, int _iTotalUpLv)
    {
        allPrice.Clear();
        allPrice.Add(Calculation_Price(_mouseinfo, _mouseinfo.iLv, _iTotalUpLv).GetData());

        return allPrice;
    }

    /// <summary>
    /// Price of buying _iUpLv levels starting from _iCurLv. CalTempData holds the per-level step:
    /// for the wheel, Price * PriceUp_Ratio * 0.001 truncated to int; for other mice, Price one
    /// unit lower times (int)(PriceUp_Ratio * 0.1). The level factor for one level is the
    /// triangular number T(curLv) = curLv + paragraph, so curLv 3 gives 3 + 3 = 6 and curLv 4 gives
    /// 4 + 6 = 10. price starts from the table base price and is then combined with the step and
    /// that factor.
    /// </summary>
    public BigData Calculation_Price(MouseInfo _mouseinfo, int _iCurLv, int _iUpLv = 1)
    {
        CalTempData.Clear();

        if (_mouseinfo.type == GDE_Mouse_Type.GDE_Wheel)
        {
            CalTempData.Add((int)((float)_mouseinfo.dbData.Price * _mouseinfo.dbData.PriceUp_Ratio * 0.001f));
        }
        else
        {
            CalTempData.Add(_mouseinfo.dbData.Price, _mouseinfo.dbData.Price_Unit - 1);
            CalTempData.Mul((int)(_mouseinfo.dbData.PriceUp_Ratio * 0.1f));
        }

        long paragraph = 0;

        if (0 == (_iCurLv % 2))
        {
            paragraph = ((_iCurLv - 1) * ((long)(_iCurLv * 0.5f)));
        }
        else
        {
            paragraph = (_iCurLv - 1) * ((long)((_iCurLv - 1) * 0.5f)) + (long)((_iCurLv - 1) * 0.5f);
        }

        long lPriceParagraph = _iCurLv + paragraph;
        
        // For several levels the factor is T(cur) + T(cur + 1) + ... + T(cur + up - 1), computed
        // in closed form as T(iArg) * cur + lSumStraightLine + up * T(cur), where iArg = up - 1
        // and lSumStraightLine equals 1 + 3 + 6 + ... + T(iArg). Example: cur 3 and up 3 give iArg
        // 2, T(2) = 3 and lSumStraightLine = 2 * (1 * 2) = 4, so 3 * 3 + 4 + 3 * 6 = 31 = 6 + 10 +
        // 15.
        if(1 < _iUpLv)
        {
            long lSumStraightLine = 0;
            int iArg = _iUpLv - 1;
            long lParagraphParagraph = 0;

            if(0 == (iArg % 2))
            {
                for (int i = 0; i < (iArg) * 0.5f; i++)
                {
                    lSumStraightLine += (i + 1) * (iArg - i);
                }

                lSumStraightLine *= 2;

                lParagraphParagraph = ((iArg - 1) * ((long)(iArg * 0.5f))) + (iArg);
            }
            else
            {
                // For odd iArg the symmetric products (i + 1) * (iArg - i) are summed over half
                // the range and doubled, and the unpaired middle term ((iArg + 1) / 2) squared is
                // added by the 0.25 formula. iArg 3 gives 2 * (1 * 3) + (long)(0.25 * 3 * 5 +
                // 0.25) = 6 + 4 = 10 = 1 + 3 + 6.
                for (int i = 0; i < (iArg - 1) * 0.5f; i++)
                {
                    lSumStraightLine += (i + 1) * (iArg - i);
                }

                lSumStraightLine *= 2;
                lSumStraightLine += (long)(0.25f * iArg * (iArg + 2) + 0.25f);

                lParagraphParagraph = (iArg - 1) * ((long)((iArg - 1) * 0.5f)) + (long)((iArg - 1) * 0.5f) + iArg;
            }

            long lArg = lParagraphParagraph * _iCurLv + lSumStraightLine + _iUpLv * lPriceParagraph;

            price.Clear();
            price.Add(_mouseinfo.dbData.Price, _mouseinfo.dbData.Price_Unit);
            
            if (long.MaxValue < lArg)
            {
                Debug.LogError("[Error] Overflow Calculation_Price(MouseInfo _mouseinfo, uint _iCurLv, uint _iUpLv = 1)");
            }

            price.Mul(CalTempData.GetData(), lArg);
        }
        else
        {
            price.Clear();

            price.Add(_mouseinfo.dbData.Price, _mouseinfo.dbData.Price_Unit);

            if (long.MaxValue < lPriceParagraph)
            {
                Debug.LogError("[Error] Overflow Calculation_Price(MouseInfo _mouseinfo, uint _iCurLv, uint _iUpLv = 1)");
            }

            price.Mul(CalTempData.GetData(), lPriceParagraph);
        }

        return price;
    }
    #endregion _calculate_math_

    #region _get_method_
    /// <summary>
    /// Sums Buff over every owned costume of the type, including costume 0 rows; entries without a
    /// table row are logged and skipped.
    /// </summary>
    int GetMouseCostumeBuffValue(GDE_Mouse_Type _eType)
    {
        int BuffVal = 0;

        for (int i = 0; i < mouseCostume_PurchaseList.Count; i++)
        {
            if (mouseCostume_PurchaseList[i].type == _eType)
            {
                if (null == mouseCostume_PurchaseList[i].dbData)
                {
                    Debug.LogError("GetMouseCostomBuffValue _ GDE_ShopCloset is null");
                }
                else
                {
                    BuffVal += mouseCostume_PurchaseList[i].dbData.Buff;
                }
            }
        }

        return BuffVal;
    }

    /// <summary>
    /// Returns null for a type that is not in the dictionary, since TryGetValue leaves the out
    /// value at its default.
    /// </summary>
    public MouseInfo GetMouseInfo(GDE_Mouse_Type _eType)
    {
        MouseInfo info;
        mouseDataDic.TryGetValue(_eType, out info);

        return info;
    }

    public InteriorData GetInteriorInfo(GDE_Interior_Type _eType)
    {
        InteriorData info;
        InteriorDataDic.TryGetValue(_eType, out info);

        return info;
    }

    public Mouse GetMouseObj(GDE_Mouse_Type _eType)
    {
        Mouse mouse;
        mouseObjDic.TryGetValue(_eType, out mouse);

        return mouse;
    }

    /// <summary>
    /// Each spawned mouse is picked independently with a chance of _iPermil / 1000: 300 picks each
    /// one about 30% of the time, 1000 or more picks all, and 0 or less picks none. The list is
    /// cleared first, and the return value tells whether anything was picked.
    /// </summary>
    public bool GetMouseObjListFromProbability(int _iPermil, ref List<Mouse> _list)
    {
        _list.Clear();

        foreach (KeyValuePair<GDE_Mouse_Type, Mouse> _item in mouseObjDic)
        {
            if(null!= _item.Value)
            {
                int randPermill = UnityEngine.Random.Range(0, 1000);
                if(randPermill < _iPermil)
                {
                    _list.Add(_item.Value);
                }
            }
        }

        return 0 < _list.Count;
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the index stays inside the dictionary;
    /// an empty dictionary makes ElementAt throw, so callers need at least one spawned mouse.
    /// </summary>
    public Mouse GetRandomMouseObj()
    {
        int iRandom = UnityEngine.Random.Range(0, mouseObjDic.Count);
        return mouseObjDic.ElementAt(iRandom).Value;
    }

    public int GetMouseObjCount()
    {
        return mouseObjDic.Count;
    }
    #endregion _get_method_

    #region _UpGrade_Mouse_
    /// <summary>
    /// Counts upgrade attempts that pass the level checks, whether or not they are then paid; the
    /// money path saves and resets it when it reaches a multiple of 5.
    /// </summary>
    int iSaveCheck = 0;
    /// <summary>
    /// Returns false for an unknown type, for a mouse at its level cap, or for a request larger
    /// than the levels left; the wheel and other mice have separate caps, so level 98 under a cap
    /// of 100 allows up to 2. A first purchase of a special mouse with ThreeFriends off costs
    /// SunSeed and saves at once, and a shortfall opens the not-enough-currency popup. Every other
    /// case compares money against the multi-level price and upgrades if it is affordable.
    /// </summary>
    public bool OnProcessUpGrade(GDE_Mouse_Type _eType, int _iUpgradeLv)
    {
        MouseInfo temp;

        if (mouseDataDic.TryGetValue(_eType, out temp))
        {
            int iMaxLv = GDE_Mouse_Type.GDE_Wheel == _eType ? GameData.GetInstance().constant_MAX_WheelLevel : GameData.GetInstance().constant_MAX_Level;

            int iMaxUp = iMaxLv - temp.iLv;

            if (0 >= iMaxUp)
            {
                #region __mouse_is_max_
                return false;
                #endregion __mouse_is_max_
            }

            if (iMaxUp < _iUpgradeLv)
            {
                #region __can't_buy_mouse_max_level_
                return false;
                #endregion __can't_buy_mouse_max_level_
            }

            iSaveCheck++;

            // This path is taken only for first purchases of special mice with ThreeFriends off;
            // with ThreeFriends on they go through the regular money path below.
            if (0 == temp.iLv && false == MonoSingleton<MouseManager>.instance.ThreeFriends && GameDefine.IsSpecialMouse(temp.type))
            {
                if(ECompareType.Low != GameData.GetInstance().CompareWithCurrencyData(CurrencyDataType.SunSeed, (ulong)GameDefine.GetSpecialMousePrice(temp.type)))
                {
                    if (GameData.GetInstance().SubData(CurrencyDataType.SunSeed, GameDefine.GetSpecialMousePrice(temp.type)))
                    {
                        UpGrade_Mouse(ref temp, _iUpgradeLv);
                        SaveMouseData();

                        return true;
                    }
                }
                else
                {
                    MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, Localization.Get("NotEnoughCurrency"), Localization.Get("NotEnoughCurrency_Explain"), MonoSingleton<UIManager>.instance.Btn_Shop);
                }
            }
            else if (ECompareType.Low != GameData.GetInstance().CompareWithCurrentMoney(Calculation_AllPrice(temp, _iUpgradeLv).GetData()))
            {
                #region __upgrade_mouse_
                // Saves on the money path are batched: only a first purchase or every fifth
                // counted attempt writes the mouse data, so attempts 1 to 4 on owned mice do not
                // save and the fifth does and resets the counter.
                bool bIsOpenWindow = (0==temp.iLv || 0 == (iSaveCheck % 5))? true : false;
                UpGrade_Mouse(ref temp, _iUpgradeLv);

                if (bIsOpenWindow)
                {
                    SaveMouseData();
                    iSaveCheck = 0;
                }

                return true;
                #endregion __upgrade_mouse_
            }
        }

        return false;
    }

    /// <summary>
    /// The wheel value marks that no meet-friends popup is pending.
    /// </summary>
    GDE_Mouse_Type eventMouseType = GDE_Mouse_Type.GDE_Wheel;
    /// <summary>
    /// Callback handed to the subtitle event: it opens the costume popup for the newly met mouse
    /// once and then clears the pending type.
    /// </summary>
    void MeetFriendsEvent()
    {
        if (eventMouseType == GDE_Mouse_Type.GDE_Wheel) return;

        MonoSingleton<UIManager>.instance.PopUpMgr.OpenCostume(eventMouseType, 0);
        eventMouseType = GDE_Mouse_Type.GDE_Wheel;
    }

    BigData upgradeTemp = new BigData();
    /// <summary>
    /// On a first purchase it may start the meet-friends subtitle, and it spawns the mouse object.
    /// It then clamps the step to the levels left, pays, adds the power gain to the mouse and to
    /// GameData, and only after that raises iLv, because both the price and the gain are computed
    /// from the level before the upgrade. Finally cCurrency is reset to the price of the next
    /// single level.
    /// </summary>
    void UpGrade_Mouse(ref MouseInfo _info, int _iUp)
    {
        //이미 구입전이라면 오브젝트 생성
        if (0 == _info.iLv)
        {
            EEvent eventType = GameDefine.GetMouseEventType(_info.type);
            if (eventType != EEvent.End)
            {
                if (GameData.GetInstance().NeedEvent(eventType))
                {
                    eventMouseType = _info.type;
                    MonoSingleton<GameManager>.instance.SubtitleEvent(_info.type, MeetFriendsEvent);
                    // The event is recorded right after it is started, and eventMouseType keeps
                    // the type until MeetFriendsEvent consumes it.
                    GameData.GetInstance().SaveEventInfo(eventType);
                }
            }

            LoadMousePrefab(_info.type, _info.iCostum);
        }

        int iMaxLv = GDE_Mouse_Type.GDE_Wheel == _info.type ? GameData.GetInstance().constant_MAX_WheelLevel : GameData.GetInstance().constant_MAX_Level;

        int iMaxUp = iMaxLv - _info.iLv;
        // iArg caps the step at the levels left; for example level 99 under a cap of 100 with _iUp
        // 5 would pay for and gain only 1 level.
        int iArg = iMaxUp < _iUp ? iMaxUp : _iUp;

        // Skips MoneyPay exactly for a level-0 special mouse with ThreeFriends off, the case whose
        // SunSeed cost OnProcessUpGrade has already subtracted.
        if (0 != _info.iLv || ThreeFriends || !GameDefine.IsSpecialMouse(_info.type))
            GameData.GetInstance().MoneyPay(Calculation_AllPrice(_info, iArg).GetData());

        upgradeTemp.Clear();
        upgradeTemp.Add(Calculation_Power(_info, iArg).GetData());
        _info.cPower.Add(upgradeTemp.GetData());

        if (_info.type == GDE_Mouse_Type.GDE_Wheel)
        {
			GameData.GetInstance().AddElectricity_PerTap(upgradeTemp.GetData());
        }
        else
        {
            GameData.GetInstance().AddElectricity_PerSec(upgradeTemp.GetData());
        }

        _info.iLv += iArg;

        _info.cCurrency.Clear();
        _info.cCurrency.Add(Calculation_Price(_info, _info.iLv, 1).GetData());

        #region temp_event
        // At most one tutorial or milestone event fires per upgrade, since the checks are ordered
        // by priority and each match returns. The wheel's level drives the power-plant, Tui
        // level-up, cat and bowl events; any other mouse's level drives the landmark, farm and
        // arbeit events first, and only then the Tui, Rui and GuineaPig ones.
        if (GDE_Mouse_Type.GDE_Wheel == _info.type)
        {
            if (GameData.GetInstance().constant_StartPowerPlantLv <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.buy_PowerStation))
            {
                MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.BuyPowerStation);
                GameData.GetInstance().SaveEventInfo(EEvent.buy_PowerStation);

                return;
            }

            else if (GameData.GetInstance().constant_StartTutorial_TuiLevelUp <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.Tutorial_LevelUp_Tui))
            {
                MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.LevelUp_Tui);
                GameData.GetInstance().SaveEventInfo(EEvent.Tutorial_LevelUp_Tui);

                return;
            }

            else if (GameData.GetInstance().constant_StartCatTutorial <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.Tutorial_Cat_Appear))
            {
                MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Cat_Appear);
                GameData.GetInstance().SaveEventInfo(EEvent.Tutorial_Cat_Appear);

                return;
            }
            else if (GameData.GetInstance().constant_StartBowlTutorial <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.bowl))
            {
                MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Bowl, GameData.GetInstance().ForceTutorialBuff);
                GameData.GetInstance().SaveEventInfo(EEvent.bowl);

                return;
            }
        }
        else
        {
            if (GameData.GetInstance().constant_StartLandmarkLv <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.buy_Landmark))
            {
                MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.BuyLandmark);
                GameData.GetInstance().SaveEventInfo(EEvent.buy_Landmark);

                return;
            }

            else if (GameData.GetInstance().constant_StartFactoryLv <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.buy_Farm))
            {
                MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.BuyFarm);
                GameData.GetInstance().SaveEventInfo(EEvent.buy_Farm);

                return;
            }

            else if (GameData.GetInstance().constant_StartArbeitLv <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.can_Arbeit))
            {
                MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Arbeit);
                GameData.GetInstance().SaveEventInfo(EEvent.can_Arbeit);

                return;
            }
            else if (GDE_Mouse_Type.GDE_Mouse_Tui == _info.type)
            {
                if (GameData.GetInstance().constant_StartMakeFriendsTutorial <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.Tutorial_Make_Friends))
                {
                    MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Make_Friends);
                    GameData.GetInstance().SaveEventInfo(EEvent.Tutorial_Make_Friends);
                    
                    return;
                }
                else if(GameData.GetInstance().constant_StartGachaTutorial <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.Tutorial_Costume))
                {
                    MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Costume);
                    GameData.GetInstance().SaveEventInfo(EEvent.Tutorial_Costume);

                    return;
                }
            }
            else if(GDE_Mouse_Type.GDE_Mouse_Rui == _info.type)
            {
                if (GameData.GetInstance().constant_StartSpiderTutorial <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.Tutorial_Spider_Appear))
                {
                    MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Spider_Appear);
                    GameData.GetInstance().SaveEventInfo(EEvent.Tutorial_Spider_Appear);

                    return;
                }
            }
            else if (GDE_Mouse_Type.GDE_Mouse_GuineaPig == _info.type)
            {
                if (GameData.GetInstance().constant_StartRequestAssessment <= _info.iLv && GameData.GetInstance().NeedEvent(EEvent.Request_Assessment))
                {
                    MonoSingleton<UIManager>.instance.PopUpMgr.OpenRequestAssessment();
                    GameData.GetInstance().SaveEventInfo(EEvent.Request_Assessment);

                    return;
                }
            }
        }

        #endregion temp_event
    }
    #endregion _UpGrade_Mouse_

    /// <summary>
    /// Unlock chain: the wheel is never locked, Tui stays locked while its level-up tutorial is
    /// still needed, and every other mouse unlocks once the one before it reaches
    /// constant_EnableLvForMeetNewChar. A type outside the switch, or a missing predecessor, counts
    /// as locked.
    /// </summary>
    public bool IsMouseLock(GDE_Mouse_Type _eType)
    {
        MouseInfo tempInfo = null;
        switch(_eType)
        {
            case GDE_Mouse_Type.GDE_Wheel:
                return false; 
            case GDE_Mouse_Type.GDE_Mouse_Tui:
                return GameData.GetInstance().NeedEvent(EEvent.Tutorial_LevelUp_Tui);
            case GDE_Mouse_Type.GDE_Mouse_Rui:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Tui);
                break;
            case GDE_Mouse_Type.GDE_Mouse_Squirrel:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Rui);
                break;
            case GDE_Mouse_Type.GDE_Mouse_GoldenHamster:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Squirrel);
                break;
            case GDE_Mouse_Type.GDE_Mouse_GuineaPig:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_GoldenHamster);
                break;
            case GDE_Mouse_Type.GDE_Mouse_Mice:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_GuineaPig);
                break;
            case GDE_Mouse_Type.GDE_Mouse_DwarfHamster:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Mice);
                break;
            case GDE_Mouse_Type.GDE_Mouse_Roboroboski:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_DwarfHamster);
                break;
            case GDE_Mouse_Type.GDE_Mouse_Hedgehog:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Roboroboski);
                break;
            case GDE_Mouse_Type.GDE_Mouse_Gerbil:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Hedgehog);
                break;
            case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Gerbil);
                break;
            case GDE_Mouse_Type.GDE_Mouse_Rabbit:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel);
                break;
            case GDE_Mouse_Type.GDE_Mouse_Rat:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Rabbit);
                break;
            case GDE_Mouse_Type.GDE_Mouse_Chinchilla:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Rat);
                break;
            case GDE_Mouse_Type.GDE_Mouse_Capybara:
                tempInfo = GetMouseInfo(GDE_Mouse_Type.GDE_Mouse_Chinchilla);
                break;
        }

        if(null == tempInfo)
        {
            return true;
        }

        return tempInfo.iLv < GameData.GetInstance().constant_EnableLvForMeetNewChar;
    }

    public bool HasMouseCostume(GDE_Mouse_Type _eType, int _iCostume)
    {
        for(int i = 0; i < mouseCostume_PurchaseList.Count; i++)
        {
            if (mouseCostume_PurchaseList[i].type == _eType && mouseCostume_PurchaseList[i].costume == _iCostume)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Counts every owned costume of the type, including the default costume 0 entry.
    /// </summary>
    public int HasMouseCostumeCount(GDE_Mouse_Type _eType)
    {
        int HasCount = 0;

        for (int i = 0; i < mouseCostume_PurchaseList.Count; i++)
        {
            if (mouseCostume_PurchaseList[i].type == _eType)
                HasCount++;
        }

        return HasCount;
    }

    public void MouseCostumeData_Get(GDE_Mouse_Type _eType, ref List<MouseCostumeData> _list)
    {
        _list.Clear();

        for (int i = 0; i < mouseCostume_PurchaseList.Count; i++)
        {
            if (mouseCostume_PurchaseList[i].type == _eType)
            {
                _list.Add(mouseCostume_PurchaseList[i]);
            }
        }
    }

    public bool HasInteriorCostume(GDE_Interior_Type _eType, int _iCostume)
    {
        for (int i = 0; i < interiorCostume_PurchaseList.Count; i++)
        {
            if (interiorCostume_PurchaseList[i].type == _eType && interiorCostume_PurchaseList[i].costume == _iCostume)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Equips a costume without checking ownership: it sets iCostum, re-skins the wheel UI or the
    /// mouse object, and refreshes the window. A mouse still at level 0 has no object, so only the
    /// error is logged while iCostum still changes; nothing is stored until SaveMouseData runs.
    /// </summary>
    public void TryChangeCostume(GDE_Mouse_Type _type, int _costume)
    {
        MouseInfo tempInfo = GetMouseInfo(_type);

        if (null != tempInfo)
        {
            tempInfo.iCostum = _costume;

            if (GDE_Mouse_Type.GDE_Wheel != _type)
            {
                Mouse tempMouse = GetMouseObj(_type);

                if (null != tempMouse)
                {
                    tempMouse.InitMouseSprite(_type, _costume);
                }
                else
                {
                    Debug.LogErrorFormat("ERROR MouseObj is not exist : {0}", _type.ToString());
                }
            }
            else
            {
                MonoSingleton<UIManager>.instance.TryChangeWheelCostume(_costume);
            }

            MonoSingleton<UIManager>.instance.WindowRefresh();
        }
    }

    /// <summary>
    /// Applies to every spawned mouse; the wheel has no object and is not affected.
    /// </summary>
    public void TryMouseFear(bool _bFear)
    {
        foreach (KeyValuePair<GDE_Mouse_Type, Mouse> _innerItem in mouseObjDic)
        {
            if (null != _innerItem.Value)
            {
                _innerItem.Value.Fear(_bFear);
            }
        }
    }

    /// <summary>
    /// The sound plays once per call rather than once per mouse, and only for a real buff type,
    /// while Jump is still passed to every spawned mouse for EBuffType.None.
    /// </summary>
    public void TryMouseJump(EBuffType eBuffType)
    {
        if(EBuffType.None != eBuffType)
        {
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_sprout);
        }
        foreach (KeyValuePair<GDE_Mouse_Type, Mouse> _innerItem in mouseObjDic)
        {
            if (null != _innerItem.Value)
            {
                _innerItem.Value.Jump(eBuffType);
            }
        }
    }
}
