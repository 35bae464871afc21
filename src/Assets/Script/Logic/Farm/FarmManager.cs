/*
 * Runs a pot-growing minigame: up to five pot records are loaded from local storage (or created
 * with only the first pot owned), shown as a row of pot menu buttons, and moved forward one step
 * at a time as the player taps the selected pot. InitPlantData must run first, and it loads plant
 * records before costume purchases because loading purchases adds costume buffs into those
 * records. Taps arrive through the static OnEventFramInteraction event and reach EventInteraction,
 * which checks the step's timer and its water and poo counts, then plays an effect whose
 * completion callback calls StepUp. StepUp stamps the time, saves and schedules a local push. A
 * coroutine polls once a second to keep the notice box showing what the selected pot still needs,
 * and the Event flag blocks input while a step-up effect plays.
 */
#region Using

using System.Collections;
using System.Collections.Generic;
using System;

using GDS_ClientDefine;

using UnityEngine;

#endregion

public class FarmManager : MonoSingleton<FarmManager>
{    
    #region Value

    // 이벤트

    public static System.Action<int>        OnEventSelectPot    ;
    /// <summary>
    /// Static, so every handler attached in OnEnable must be removed in OnDisable, or a disabled
    /// instance stays subscribed.
    /// </summary>
    public static System.Action             OnEventFramInteraction;
    /// <summary>
    /// The bool is true when the int is the count of waterings still needed, and false when it is
    /// the count of poo still needed.
    /// </summary>
    public static System.Action<bool, int>  OnEventChangeNotiBox ;

    #endregion
    //==================================================================================================
    #region Data

    // 이펙트 매니저
    [SerializeField] private UI_FarmEffect      FarmEffect  ;

    /// <summary>
    /// Receives OnEventChangeNotiBox updates, and CheckNotiBox shows or hides it for the selected
    /// pot.
    /// </summary>
    [SerializeField] private UI_FarmNotiBox     FarmPlantNotiBox;

    // 스텝
    [SerializeField] private UI_PlantStep[]     PlantSteps  ;

    // 화분
    public  UI_PotMenu[]    PotMenu ;

    /// <summary>
    /// Its texture is swapped to the selected pot's Costume_Pot whenever a pot is selected or its
    /// pot costume changes.
    /// </summary>
    [SerializeField] private UITexture PotObj;

    /// <summary>
    /// One record per pot, indexed by pot number; the same index is used into PotMenu, so PotMenu
    /// needs at least as many entries as this list.
    /// </summary>
    private List<PlantData>         ListPlants      = new List<PlantData>();

    [SerializeField] private BackgroundManager BGManager = null;

    /// <summary>
    /// Reused by the polling loop in NotiBoxUpdate, so no new wait object is created each second.
    /// </summary>
    private WaitForSeconds          WaitOneSec      = new WaitForSeconds(1f);

    /// <summary>
    /// One entry per bought costume, keyed by type, pot index and costume id; dbData and the pot
    /// buffs are rebuilt from the shop table on load.
    /// </summary>
    private List<FarmInteriorCostumeData> FarmInterior_PurchaseInfo = new List<FarmInteriorCostumeData>();

    /// <summary>
    /// Horizontal spacing between pot menu buttons, used by InitPotMenu to centre the visible row
    /// on zero.
    /// </summary>
    private float                   PotAlign        = 130f;
    #endregion
    //=================================================================================================
    #region Control

    private int             m_iCurPotNum    ;
    /// <summary>
    /// Set once LoadPlantData has filled ListPlants; until then saving and push refreshing do
    /// nothing, so an empty list is never written over stored data.
    /// </summary>
    private bool            Loaded          ;
    /// <summary>
    /// True from the start of a step-up effect until its callback runs; while set, pot selection
    /// and pot taps are ignored.
    /// </summary>
    private bool            Event           ;

    /// <summary>
    /// Index into ListPlants and PotMenu of the pot the player is working on; it only changes in
    /// EventSelectPot, and only to an owned pot.
    /// </summary>
    public int              CurrentPot
    {
        get 
        {
            return m_iCurPotNum;
        }
    }

    // Data -----------------------------------------------

    public IEnumerator InitPlantData()
    {
        // Plant records must exist before purchase data loads, because loading purchases adds
        // buffs into ListPlants by pot index.
        LoadPlantData();
        LoadPlantCostumePurchaseData();
        // Builds the menu and selects pot 0, which the default data always marks as owned.
        MakePlantsMenu();

        yield return null;
    }

    private void LoadPlantData()
    {        
        // Storage fills the list in place; an empty result means no saved farm, and five fresh
        // records are then built below.
        MonoSingleton<LocalDataManager>.instance.PlantsInfo_Get(ref ListPlants);

        if (0 == ListPlants.Count)
        {
            for (int i = 0; i < 5; ++i)
            {
                PlantData data = new PlantData();
                // Only the first pot starts owned; the others are bought later through BuyPot.
                data.HasPot   = (0 == i) ? true : false;

                ListPlants.Add(data);
            }
        }

        Loaded = true;
    }

    // 시간이 변경되면, 로컬 푸시 시간을 다시 세팅하기 위해 사용하는 함수.
    public void PlantDataTimeChange()
    {
        if(Loaded == false)
            return ;

        // MinValue plus any grow time lies far in the past, so after this every timed step counts
        // as elapsed. The change is not saved here.
        for (int i = 0; i < ListPlants.Count; ++i)
        {
            ListPlants[i].StepUpTime = System.DateTime.MinValue;
        }
    }

    // Local Push
    public void RefreshLocalPush()
    {
        if(Loaded == false)
            return ;

        // All farm pushes share id 1, so there is one pending farm notification, and it is rebuilt
        // from scratch here.
        LocalNotification.CancelNotification(1);

        System.DateTime realTime = MonoSingleton<TimeManager>.instance.GetRealTime;

        // realTime ends up as the latest ready time among growing pots; it starts at now, so pots
        // that are already ready never move it.
        System.DateTime target = realTime;

        for (int i = 0; i < ListPlants.Count; ++i)
        {
            if(ListPlants[i].HasPot == false)
                continue;

            float fHour = 0f;
            // Only steps 2 to 4 have a wait; other steps are skipped because they have no timer to
            // notify about.
            switch (ListPlants[i].Step)
            {
                case EPlantStep.Step_2 : fHour = GameData.GetInstance().constant_Farm_Step2_Hour;  break;
                case EPlantStep.Step_3 : fHour = GameData.GetInstance().constant_Farm_Step3_Hour;  break;
                case EPlantStep.Step_4 : fHour = GameData.GetInstance().constant_Farm_Step4_Hour;  break;
                default : continue;
            }

            // BG_Buff is per-mille off the wait: with 10 hours and a buff of 200 the target is
            // StepUpTime plus 10 - 200 * 0.001 * 10 = 8 hours.
            target = ListPlants[i].StepUpTime.AddHours(fHour - ListPlants[i].BG_Buff * 0.001f * fHour);

            // Keeps the maximum. If one pot is ready in 2 hours and another in 5, the push is set
            // for 5 hours, when every pot is ready.
            if (MonoSingleton<TimeManager>.instance.GetRealTime < target && realTime < target)
            {
                realTime = target;
            }
        }

        // When no pot is still waiting, realTime is still now and no push is sent.
        if (MonoSingleton<TimeManager>.instance.GetRealTime < realTime)
        {
            // The third option entry drives the vibration flags; the body text is picked at random
            // from two localized keys.
            bool     isVibration    = 0 < GameData.GetInstance().OptionInfo[2];
            string   pushString     = UnityEngine.Random.Range(0, 2) == 0 ? "Push_2_1" : "Push_2_2";

            LocalNotification.SendNotification(1, (long)realTime.Subtract(MonoSingleton<TimeManager>.instance.GetRealTime).TotalSeconds, Localization.Get("Push_Title"), Localization.Get(pushString), new Color32(76, 189, 217, 255), false, isVibration, isVibration, "app_icon", LocalNotification.NotificationExecuteMode.Inexact);
        }
    }

    #endregion
    //==========================================================================================

    #region Interior Costume

    public void TryInteriorCostume(GDE_Interior_Type _eType, int _iCoustume)
    {
        // Stores the costume on the selected pot and redraws it at once. Buffs and purchase
        // records are not touched here; those change only through
        // AddFarmInteriorCostumePurchaseData.
        switch(_eType)
        {
            case GDE_Interior_Type.GDE_Interior_Farm_BG :
                ListPlants[m_iCurPotNum].Costume_BG = _iCoustume;
                BGManager.ChangeFarmBG(ListPlants[m_iCurPotNum].Costume_BG );
                break;
            case GDE_Interior_Type.GDE_Interior_Farm_Pot :
                ListPlants[m_iCurPotNum].Costume_Pot = _iCoustume;
                PotObj.mainTexture = GameData.GetInstance().GetPotTexture(ListPlants[m_iCurPotNum].Costume_Pot);
                break;
        }

        // Runs for any type, so a type not listed above still saves unchanged data and refreshes
        // the window.
        SavePlantData();

        MonoSingleton<UIManager>.instance.WindowRefresh();
    }

    public Int32 GetCurrntPotCostumeID(GDE_Interior_Type _eType)
    {
        switch(_eType)
        {
            case GDE_Interior_Type.GDE_Interior_Farm_BG :    return ListPlants[m_iCurPotNum].Costume_BG;
            case GDE_Interior_Type.GDE_Interior_Farm_Pot :  return ListPlants[m_iCurPotNum].Costume_Pot;
        }

        // Types other than farm background and farm pot read as costume 0.
        return 0;
    }

    public bool HasFarmInteriorCostume_InCurrentPot(GDE_Interior_Type _eType, int _iCostume)
    {
        // Linear search; ownership is per pot, so the same costume bought for another pot does not
        // count.
        for (int i = 0; i < FarmInterior_PurchaseInfo.Count; i++)
        {
            if (FarmInterior_PurchaseInfo[i].type == _eType && FarmInterior_PurchaseInfo[i].pot == m_iCurPotNum && FarmInterior_PurchaseInfo[i].costume == _iCostume)
                return true;
        }

        return false;
    }

    public void SavePlantCostumePurchaseData()
    {
        // Persists the purchase list and rebuilds the pot menus; the caller is expected to add the
        // purchase first.
        MonoSingleton<LocalDataManager>.instance.FarmInteriorCostumePurchaseInfo_Set(FarmInterior_PurchaseInfo);

        InitPotMenu();
    }

    private void LoadPlantCostumePurchaseData()
    {

        // With no stored purchases, each pot is given costume 0 of both types, which also applies
        // any buff those default entries carry.
        MonoSingleton<LocalDataManager>.instance.FarmInteriorCostumePurchaseInfo_Get(ref FarmInterior_PurchaseInfo);

        if (FarmInterior_PurchaseInfo.Count == 0)
        {
            // -> 갯수만큼 한번씩 코스튬 산거로 친다
            for (int i = 0; i < ListPlants.Count; i++)
            {
                AddFarmInteriorCostumePurchaseData(GDE_Interior_Type.GDE_Interior_Farm_BG  , i);
                AddFarmInteriorCostumePurchaseData(GDE_Interior_Type.GDE_Interior_Farm_Pot , i);
            }                        
        }
        else
        {
            List<GDS_ShopInterior> CostumeBGs;
            // Both tables are used unchecked in the loop below, so the shop data needs entries for
            // both farm types whenever stored purchases exist.
            GameData.GetInstance().DB_ShopInteriorDataMgr.TryGetValue(GDE_Interior_Type.GDE_Interior_Farm_BG, out CostumeBGs);
            List<GDS_ShopInterior> CostumePots;
            GameData.GetInstance().DB_ShopInteriorDataMgr.TryGetValue(GDE_Interior_Type.GDE_Interior_Farm_Pot, out CostumePots);

            for (int i = 0; i < FarmInterior_PurchaseInfo.Count; i++)
            {
                if (FarmInterior_PurchaseInfo[i].type == GDE_Interior_Type.GDE_Interior_Farm_BG)
                {
                    for (int j = 0; j < CostumeBGs.Count; j++)
                    {
                        if (FarmInterior_PurchaseInfo[i].costume == CostumeBGs[j].Costume)
                        {
                            FarmInterior_PurchaseInfo[i].dbData = CostumeBGs[j];
                            // The buff is added to whatever BG_Buff the loaded plant record
                            // already holds; each purchase is matched against every shop entry
                            // with the same costume id.
                            ListPlants[FarmInterior_PurchaseInfo[i].pot].BG_Buff += CostumeBGs[j].Buff;
                        }
                    }
                }
                else if (FarmInterior_PurchaseInfo[i].type == GDE_Interior_Type.GDE_Interior_Farm_Pot)
                {
                    for (int j = 0; j < CostumePots.Count; j++)
                    {
                        if (FarmInterior_PurchaseInfo[i].costume == CostumePots[j].Costume)
                        {
                            FarmInterior_PurchaseInfo[i].dbData = CostumePots[j];
                            // Same as above for the pot costume buff, which feeds the harvest
                            // bonus in StepUp_5.
                            ListPlants[FarmInterior_PurchaseInfo[i].pot].Pot_Buff += CostumePots[j].Buff;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds a purchase only when the shop table lists _iCostume for _type; an unknown type or id
    /// adds nothing. The purchase is not persisted until SavePlantCostumePurchaseData runs.
    /// </summary>
    public void AddFarmInteriorCostumePurchaseData(GDE_Interior_Type _type, int _iPot, int _iCostume = 0)
    {
        List<GDS_ShopInterior> CostumeInfos;
        if (GameData.GetInstance().DB_ShopInteriorDataMgr.TryGetValue(_type, out CostumeInfos))
        {
            for (int i = 0; i < CostumeInfos.Count; i++)
            {
                // Only the first matching shop entry is used because of the break below, so a
                // costume id listed twice adds its buff once.
                if (CostumeInfos[i].Costume == _iCostume)
                {
                    FarmInteriorCostumeData tmpInfo = new FarmInteriorCostumeData();
                    tmpInfo.type    = _type     ;
                    tmpInfo.costume = _iCostume ;
                    tmpInfo.pot     = _iPot     ;
                    tmpInfo.dbData  = CostumeInfos[i];

                    // The buff goes to the pot the costume belongs to: background costumes shorten
                    // grow time, and pot costumes raise the harvest.
                    if (tmpInfo.dbData.Buff != 0)
                    {
                        if(tmpInfo.type == GDE_Interior_Type.GDE_Interior_Farm_BG)
                            ListPlants[_iPot].BG_Buff   += tmpInfo.dbData.Buff;
                        else
                            ListPlants[_iPot].Pot_Buff  += tmpInfo.dbData.Buff;
                    }

                    FarmInterior_PurchaseInfo.Add(tmpInfo);
                    break;
                }
            }
        }
    }

    #endregion Interior Costume

    //==========================================================================================

    public void SavePlantData()
    {
        // Without this guard, a save before LoadPlantData would overwrite stored plants with an
        // empty list.
        if (Loaded)
        {
            MonoSingleton<LocalDataManager>.instance.PlantsInfo_Set(ListPlants);
        }
    }

    public int CurrentPot_BG_Buff()
    {
        return ListPlants[m_iCurPotNum].BG_Buff;
    }

    public int CurrentPot_Pot_Buff()
    {
        return ListPlants[m_iCurPotNum].Pot_Buff;
    }

    #region Flant Menu

    /// <summary>
    /// Selecting pot 0 here sets the background, pot texture and visible step to match the loaded
    /// data.
    /// </summary>
    private void MakePlantsMenu()
    {
        InitPotMenu();
        EventSelectPot(0);
    }

    private void InitPotMenu(int iPotId)
    {
        // Guards the index so a step-up on a pot past the list cannot index PotMenu out of range.
        if (iPotId < ListPlants.Count)
        {
            PotMenu[iPotId].Init(ListPlants[iPotId]);
        }
    }

    public void InitPotMenu()
    {
        // Counts owned pots; this relies on owned pots being the leading entries, which holds
        // because BuyPot always takes the first unowned one.
        int iCnt = 0;
        for (int i = 0; i < ListPlants.Count; ++i)
        {
            if (ListPlants[i].HasPot)
                ++iCnt;

            PotMenu[i].Init(ListPlants[i]);
        }

        for (int i = 0; i < PotMenu.Length; ++i)
        {
            // Shows every owned pot plus one more slot, the next pot to buy: with 2 owned pots,
            // indexes 0 to 2 are visible.
            PotMenu[i].gameObject.SetActive(i <= iCnt);
        }

        // Centres the visible row on zero with PotAlign spacing: one owned pot gives two slots at
        // -65 and +65, and two give three slots at -130, 0 and +130.
        switch (iCnt)
        {
            case 1:
                PotMenu[0].transform.localPosition = new Vector3(-PotAlign * 0.5f, 0, 0);
                PotMenu[1].transform.localPosition = new Vector3( PotAlign * 0.5f, 0, 0);
                break;
            case 2:
                PotMenu[0].transform.localPosition = new Vector3(-PotAlign * 1.0f, 0, 0);
                PotMenu[1].transform.localPosition = new Vector3(0                    , 0, 0);
                PotMenu[2].transform.localPosition = new Vector3( PotAlign * 1.0f, 0, 0);
                break;
            case 3:
                PotMenu[0].transform.localPosition = new Vector3(-PotAlign * 1.5f, 0, 0);
                PotMenu[1].transform.localPosition = new Vector3(-PotAlign * 0.5f, 0, 0);
                PotMenu[2].transform.localPosition = new Vector3( PotAlign * 0.5f, 0, 0);
                PotMenu[3].transform.localPosition = new Vector3( PotAlign * 1.5f, 0, 0);
                break;
            // Handles 0, 4 and 5 owned pots with all five positions, so PotMenu needs at least
            // five entries; with 0 owned only index 0 is shown.
            default:
                PotMenu[0].transform.localPosition = new Vector3(-PotAlign * 2.0f, 0, 0);
                PotMenu[1].transform.localPosition = new Vector3(-PotAlign * 1.0f, 0, 0);
                PotMenu[2].transform.localPosition = new Vector3(0                    , 0, 0);
                PotMenu[3].transform.localPosition = new Vector3( PotAlign * 1.0f, 0, 0);
                PotMenu[4].transform.localPosition = new Vector3( PotAlign * 2.0f, 0, 0);
                break;
        }
    }

    #endregion
    //==================================================================================================
    #region Update

    void OnEnable()
    {
        OnEventSelectPot        += EventSelectPot   ;
        OnEventFramInteraction  += EventInteraction ;

        if (null != FarmPlantNotiBox)
            OnEventChangeNotiBox += FarmPlantNotiBox.UpdateNotiBox;

        // Starts the polling loop that keeps the notice box up to date while the manager is
        // enabled.
        StartCoroutine(NotiBoxUpdate());
    }

    void OnDisable()
    {
        OnEventSelectPot        -= EventSelectPot;
        OnEventFramInteraction  -= EventInteraction;

        if (null != FarmPlantNotiBox)
            OnEventChangeNotiBox -= FarmPlantNotiBox.UpdateNotiBox;
    }

    IEnumerator NotiBoxUpdate()
    {
        while (true)
        {
            // Skips polling until the plant data has loaded, because CheckNotiBox indexes the
            // list.
            if (0 != ListPlants.Count)
                CheckNotiBox();

            yield return WaitOneSec;
        }
    }

    #endregion

    //==================================================================================================
    #region Event

    // 이벤트
    void EventInteraction()
    {
        // Taps on an unowned pot, or taps while a step-up effect is still running, are ignored.
        if (false == ListPlants[m_iCurPotNum].HasPot)   return;
        if (Event)                                      return;

        switch(ListPlants[m_iCurPotNum].Step)
            //  왠만하면 이벤트 안에서는 Return이 아니라, break 해주자.
        {
            // 새싹 심기 시작
            case EPlantStep.Step_0_NeedSeed :
                // Planting costs one Sprout. On success the step visuals are hidden and StepUp_1
                // runs when the effect finishes; Event stays set until then.
                if( GameData.gInstance.SubData(CurrencyDataType.Sprout, 1) == true)
                {
                    ClosePlantStep();
                    FarmEffect.CreateEffect(EFarmEffect.Sprout);
                    FarmEffect.StepUpEffect(StepUp_1);
                    Event = true;
                    MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_sprout);
                }
                else
                {
                    MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, Localization.Get("NotEnoughCurrency"), Localization.Get("NotEnoughCurrency_Explain"), MonoSingleton<UIManager>.instance.Btn_Shop, CurrencyDataType.None, 0, 0);
                }
                break;
            // 새싹 1단계
            case EPlantStep.Step_1 :
                // Step 1 has no timer, only the water and poo counts. Each tap waters or
                // fertilizes once, and the step goes up on the tap that meets both counts.
                if( CheckWaterAndPoo(EPlantStep.Step_1) )
                {
                    MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_sprout);
                    FarmEffect.StepUpEffect(StepUp_2);
                    Event = true;
                }
                break;            
            // 새싹 2단계
            case EPlantStep.Step_2 :
                // Steps 2 to 4 first wait out the grow time counted from StepUpTime; taps before
                // then do nothing.
                if(! CheckGrowTime(EPlantStep.Step_2 )  )
                    break;

                if( CheckWaterAndPoo(EPlantStep.Step_2) )
                {
                    MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_sprout);
                    FarmEffect.StepUpEffect(StepUp_3);
                    Event = true;
                }
                break;                    
            // 새싹 3단계
            case EPlantStep.Step_3 :
                if(! CheckGrowTime(EPlantStep.Step_3 )  )
                    break;

                if( CheckWaterAndPoo(EPlantStep.Step_3) )
                {
                    MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_sprout);
                    FarmEffect.StepUpEffect(StepUp_4);
                    Event = true;
                }
                break;                    
            // 새싹 4단계
            case EPlantStep.Step_4 : 
                if(! CheckGrowTime(EPlantStep.Step_4 )  )
                    break;

                if( CheckWaterAndPoo(EPlantStep.Step_4) )
                {
                    MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_sprout);
                    FarmEffect.StepUpEffect(StepUp_5);
                    Event = true;
                }
                break;                    
            // 새싹 수확하기
            case EPlantStep.Step_5 :
                // Each tap while seeds remain pays out one SunSeed. The tap after the last seed
                // starts the clear effect, and StepClear resets the pot.
                if(0 < ListPlants[m_iCurPotNum].HarvestCount)
                {
                    MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_harvest);
                    FarmEffect.CreateEffect(EFarmEffect.Seed);
                    PlantSteps[(int)EPlantStep.Step_5].Shake();
                    GameData.gInstance.AddData(CurrencyDataType.SunSeed, 1);
                    ListPlants[m_iCurPotNum].HarvestCount--;
                }
                else
                {
                    FarmEffect.StepUpEffect(StepClear);
                    PlantSteps[(int)EPlantStep.Step_5].FadeOut();
                    Event = true;
                }
                break;                    
        }
    }

    void EventSelectPot(int _iNum)
    {
        if (Event)                                                  return;

        // Only an owned pot can become current. Tapping an unowned slot opens the buy popup
        // instead, and the selection stays where it was.
        if (true == ListPlants[_iNum].HasPot)
        {
            m_iCurPotNum = _iNum;
            OpenPlantStep(ListPlants[_iNum].Step);
            SelectPotMenu(_iNum);
            BGManager.ChangeFarmBG(ListPlants[_iNum].Costume_BG );
            PotObj.mainTexture = GameData.GetInstance().GetPotTexture(ListPlants[_iNum].Costume_Pot);
        }   // 화분 구입전
        else
        {
            int iNum = 0;
            for (int i = 0; i < ListPlants.Count; ++i)
            {
                if (ListPlants[i].HasPot)
                    ++iNum;
            }

            // Confirming calls BuyPot; the last popup argument is 3 plus the number of owned pots,
            // so it grows by one with each purchase.
            MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, Localization.Get("Pot"), Localization.Get("Buy_Pot_Explain"), BuyPot, CurrencyDataType.Electricity, 100, 3 + iNum);
        }
    }

    void BuyPot()
    {
        // Gives the pot to the first unowned slot whatever slot was tapped, then rebuilds the
        // menus, selects the new pot and saves.
        for (int i = 0; i < ListPlants.Count; ++i)
        {
            if (false == ListPlants[i].HasPot)
            {
                ListPlants[i].HasPot = true;
                InitPotMenu();
                EventSelectPot(i);
                SavePlantData();
                return;
            }
        }
    }

    #endregion
    //==================================================================================================
    #region Update

    void CheckNotiBox()
    {
        // The box is hidden while the timer is still running, and at steps that have no counts to
        // show.
        if(false == CheckGrowTimeForNotiBox(ListPlants[m_iCurPotNum].Step))
        {
            FarmPlantNotiBox.gameObject.SetActive(false);
            return ;
        }

       // Shows the water count still needed, or the poo count once water is done.
       CheckWaterAndPooForNotiBox(ListPlants[m_iCurPotNum].Step);
    }

    bool CheckGrowTimeForNotiBox(EPlantStep _eCurStep)
    {
        float fTmpTime = 0;

        switch (_eCurStep)
        {
            // Seed and harvest steps have no requirements to show, so the box is hidden.
            case EPlantStep.Step_0_NeedSeed :   return false;
            case EPlantStep.Step_1          :   return true;
            case EPlantStep.Step_2          :
            case EPlantStep.Step_3          :
            case EPlantStep.Step_4          :   fTmpTime = GetGrowTime(_eCurStep);  break;
            case EPlantStep.Step_5          :   return false;
        }

        // Counts from StepUpTime, which StepUp stamps on entering the step, so the wait for step 2
        // runs from the moment step 2 began.
        if (MonoSingleton<TimeManager>.instance.GetRealTime < ListPlants[m_iCurPotNum].StepUpTime.AddHours(fTmpTime))
        {
            return false;
        }

        return true;
    }

    bool CheckWaterAndPooForNotiBox(EPlantStep _eCurStep)
    {
        // WaterCount and PooCount are only reset in StepClear, so each step's target is the
        // running total of its own count and all earlier ones; with step 1 water 3 and step 2
        // water 2, step 2 needs WaterCount 5.
        int iTmpWater = 0;
        int iTmpPoo = 0;

        switch(_eCurStep)
        {
            case EPlantStep.Step_1 : 
                iTmpWater = GameData.GetInstance().constant_Farm_Step1_WaterCount;
                iTmpPoo = GameData.GetInstance().constant_Farm_Step1_PooCount;
                break;
            case EPlantStep.Step_2 : 
                iTmpWater = GameData.GetInstance().constant_Farm_Step1_WaterCount + GameData.GetInstance().constant_Farm_Step2_WaterCount;
                iTmpPoo = GameData.GetInstance().constant_Farm_Step1_PooCount + GameData.GetInstance().constant_Farm_Step2_PooCount;
                break;
            case EPlantStep.Step_3 : 
                iTmpWater = GameData.GetInstance().constant_Farm_Step1_WaterCount + GameData.GetInstance().constant_Farm_Step2_WaterCount + GameData.GetInstance().constant_Farm_Step3_WaterCount;
                iTmpPoo = GameData.GetInstance().constant_Farm_Step1_PooCount + GameData.GetInstance().constant_Farm_Step2_PooCount + GameData.GetInstance().constant_Farm_Step3_PooCount;
                break;
            case EPlantStep.Step_4 : 
                iTmpWater = GameData.GetInstance().constant_Farm_Step1_WaterCount + GameData.GetInstance().constant_Farm_Step2_WaterCount + GameData.GetInstance().constant_Farm_Step3_WaterCount + GameData.GetInstance().constant_Farm_Step4_WaterCount;
                iTmpPoo = GameData.GetInstance().constant_Farm_Step1_PooCount + GameData.GetInstance().constant_Farm_Step2_PooCount + GameData.GetInstance().constant_Farm_Step3_PooCount + GameData.GetInstance().constant_Farm_Step4_PooCount;
                break;
                
            default : return true;
        }

        // Water comes before poo; the first count still short decides what the box shows. When
        // both are met the box is left as it is.
        if (ListPlants[m_iCurPotNum].WaterCount < iTmpWater)
        {
            if(OnEventChangeNotiBox != null)
            {
                if(false == FarmPlantNotiBox.gameObject.activeSelf)
                {
                    FarmPlantNotiBox.gameObject.SetActive(true);
                }

                OnEventChangeNotiBox(true, iTmpWater - ListPlants[m_iCurPotNum].WaterCount);
            }

            return false;           
        }

        if (ListPlants[m_iCurPotNum].PooCount < iTmpPoo)
        {
            if(OnEventChangeNotiBox != null)
            {
                if(false == FarmPlantNotiBox.gameObject.activeSelf)
                {
                    FarmPlantNotiBox.gameObject.SetActive(true);
                }

                OnEventChangeNotiBox(false, iTmpPoo - ListPlants[m_iCurPotNum].PooCount);
            }

            return false;        
        }

        return true;
    }

    /// <summary>
    /// Used by taps. Steps without a timer always pass, and steps 2 to 4 pass once the buffed grow
    /// time since StepUpTime has gone by.
    /// </summary>
    bool CheckGrowTime(EPlantStep _eCurStep)
    {
        float fTmpTime = 0;

        switch (_eCurStep)
        {
            case EPlantStep.Step_2 :
            case EPlantStep.Step_3 :
            case EPlantStep.Step_4 : fTmpTime = GetGrowTime(_eCurStep);  break;
            default : return true;
        }

        if (MonoSingleton<TimeManager>.instance.GetRealTime < ListPlants[m_iCurPotNum].StepUpTime.AddHours(fTmpTime))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Base hours for the step, reduced by BG_Buff per-mille: with 6 hours and a buff of 500 the
    /// result is 6 - 500 * 0.001 * 6 = 3 hours. Steps without a timer give 0.
    /// </summary>
    float GetGrowTime(EPlantStep _eCurStep)
    {
        float fTmpTime = 0;

        switch(_eCurStep)
        {
            case EPlantStep.Step_2 : // 스텝 2
                fTmpTime = GameData.GetInstance().constant_Farm_Step2_Hour - ListPlants[m_iCurPotNum].BG_Buff * 0.001f * GameData.GetInstance().constant_Farm_Step2_Hour;
                break;                

            case EPlantStep.Step_3 : // 스텝 3
                fTmpTime = GameData.GetInstance().constant_Farm_Step3_Hour - ListPlants[m_iCurPotNum].BG_Buff * 0.001f * GameData.GetInstance().constant_Farm_Step3_Hour;
                break;       

            case EPlantStep.Step_4 : // 스텝 4
                fTmpTime = GameData.GetInstance().constant_Farm_Step4_Hour - ListPlants[m_iCurPotNum].BG_Buff * 0.001f * GameData.GetInstance().constant_Farm_Step4_Hour;
                break;       

            default:
                return 0;
        }

        return fTmpTime;
    }

    /// <summary>
    /// Does one action per tap and returns true only when both counts are met, which lets the
    /// caller start the step-up. With water 2 and poo 1, taps one and two water the plant and tap
    /// three spends a Poo and returns true.
    /// </summary>
    bool CheckWaterAndPoo(EPlantStep _eCurStep)
    {
        int iTmpWater = 0;
        int iTmpPoo = 0;

        switch(_eCurStep)
        {
            case EPlantStep.Step_1 : 
                iTmpWater = GameData.GetInstance().constant_Farm_Step1_WaterCount;
                iTmpPoo = GameData.GetInstance().constant_Farm_Step1_PooCount;
                break;
            case EPlantStep.Step_2 : 
                iTmpWater = GameData.GetInstance().constant_Farm_Step1_WaterCount + GameData.GetInstance().constant_Farm_Step2_WaterCount;
                iTmpPoo = GameData.GetInstance().constant_Farm_Step1_PooCount + GameData.GetInstance().constant_Farm_Step2_PooCount;
                break;
            case EPlantStep.Step_3 : 
                iTmpWater = GameData.GetInstance().constant_Farm_Step1_WaterCount + GameData.GetInstance().constant_Farm_Step2_WaterCount + GameData.GetInstance().constant_Farm_Step3_WaterCount;
                iTmpPoo = GameData.GetInstance().constant_Farm_Step1_PooCount + GameData.GetInstance().constant_Farm_Step2_PooCount + GameData.GetInstance().constant_Farm_Step3_PooCount;
                break;
            case EPlantStep.Step_4 : 
                iTmpWater = GameData.GetInstance().constant_Farm_Step1_WaterCount + GameData.GetInstance().constant_Farm_Step2_WaterCount + GameData.GetInstance().constant_Farm_Step3_WaterCount + GameData.GetInstance().constant_Farm_Step4_WaterCount;
                iTmpPoo = GameData.GetInstance().constant_Farm_Step1_PooCount + GameData.GetInstance().constant_Farm_Step2_PooCount + GameData.GetInstance().constant_Farm_Step3_PooCount + GameData.GetInstance().constant_Farm_Step4_PooCount;
                break;
                
            default : return true;
        }

        // Watering is free; even the tap that finishes watering returns false, so the step can go
        // up on a later tap at the earliest.
        if(ListPlants[m_iCurPotNum].WaterCount < iTmpWater )// 물 주기
        {
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_water);
            FarmEffect.CreateEffect(EFarmEffect.Water);
            ListPlants[m_iCurPotNum].WaterCount++;

            if(OnEventChangeNotiBox != null)
            {
                // Once watering is done the box switches to the poo count still needed.
                if(iTmpWater - ListPlants[m_iCurPotNum].WaterCount == 0)
                {
                    OnEventChangeNotiBox(false, iTmpPoo - ListPlants[m_iCurPotNum].PooCount);
                }
                else
                {
                    OnEventChangeNotiBox(true, iTmpWater - ListPlants[m_iCurPotNum].WaterCount);
                }
            }

            return false;  
        }

        if(ListPlants[m_iCurPotNum].PooCount < iTmpPoo)// 똥 주기
        {
            // Fertilizing spends one Poo currency; without it the shop popup opens and the count
            // does not change.
            if(GameData.gInstance.SubData(CurrencyDataType.Poo, 1) == true)
            {
                MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.poo);
                FarmEffect.CreateEffect(EFarmEffect.Poo);
                ListPlants[m_iCurPotNum].PooCount++;

                if(OnEventChangeNotiBox != null)
                    OnEventChangeNotiBox(false, iTmpPoo - ListPlants[m_iCurPotNum].PooCount);

                // The tap that gives the last needed poo returns true at once, so the step-up
                // starts on that same tap.
                if(iTmpPoo - ListPlants[m_iCurPotNum].PooCount == 0)
                    return true;
            }
            else
            {
                MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, Localization.Get("NotEnoughCurrency"), Localization.Get("NotEnoughCurrency_Explain"), MonoSingleton<UIManager>.instance.Btn_Shop, CurrencyDataType.None, 0, 0);
            }

            return false; 
        }

        return true;
    }

    #endregion
    //==================================================================================================
    #region Step

    void StepUp_1()
    {
        // StartTime marks planting; StepClear uses it for the total grow time shown in the harvest
        // popup.
        ListPlants[m_iCurPotNum].StartTime = MonoSingleton<TimeManager>.instance.GetRealTime;
        StepUp(EPlantStep.Step_1);
        Event = false;
    }

    void StepUp_2()
    {
        StepUp(EPlantStep.Step_2);
        Event = false;
    }

    void StepUp_3()
    {
        StepUp(EPlantStep.Step_3);
        Event = false;
    }

    void StepUp_4()
    {
        StepUp(EPlantStep.Step_4);
        Event = false;
    }

    void StepUp_5()
    {
        // Random.Range with ints excludes the upper bound, so the base harvest is 15 to 30.
        int iHarvest = UnityEngine.Random.Range(15, 31);
        // Pot and mouse buffs add a per-mille bonus, truncated: a base of 20 with buffs totalling
        // 150 gives 20 + (int)(150 * 0.001 * 20) = 23.
        ListPlants[m_iCurPotNum].HarvestCount = iHarvest + (int)((ListPlants[m_iCurPotNum].Pot_Buff + MonoSingleton<MouseManager>.instance.Poo_Buff) * 0.001f * iHarvest);
        // Keeps the full harvest, because HarvestCount counts down as seeds are collected.
        ListPlants[m_iCurPotNum].HarvestHistory = ListPlants[m_iCurPotNum].HarvestCount;
        StepUp(EPlantStep.Step_5);
        Event = false;
    }

    void StepClear()
    {
        TimeSpan ts = MonoSingleton<TimeManager>.instance.GetRealTime.Subtract(ListPlants[m_iCurPotNum].StartTime);
        // Uses total hours rather than the hours part, so a 27.5-hour grow shows as 27:30:00
        // instead of wrapping at a day.
        string sNumber = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
        string sContents = string.Format(Localization.Get("Farm_Harvest"),sNumber, ListPlants[m_iCurPotNum].HarvestHistory);
        MonoSingleton<UIManager>.instance.PopUpMgr.OpenHarvest(sContents);

        // Counters go back to zero so the cumulative water and poo targets start over; costumes
        // and buffs stay on the pot.
        ListPlants[m_iCurPotNum].WaterCount = 0;
        ListPlants[m_iCurPotNum].PooCount = 0;
        ListPlants[m_iCurPotNum].HarvestCount = 0;
        ListPlants[m_iCurPotNum].HarvestHistory = 0;
        StepUp(EPlantStep.Step_0_NeedSeed);
        Event = false;
    }
    /// <summary>
    /// Applies a step change: it stamps StepUpTime, which starts the wait checked by CheckGrowTime,
    /// refreshes this pot's menu entry and the step visual, then saves.
    /// </summary>
    void StepUp(EPlantStep _eStep)
    {
        ListPlants[m_iCurPotNum].Step = _eStep;
        ListPlants[m_iCurPotNum].StepUpTime = MonoSingleton<TimeManager>.instance.GetRealTime;
        InitPotMenu(m_iCurPotNum);
        OpenPlantStep(_eStep);
        SavePlantData();

        // Only steps 2 to 4 have a grow time, so only they schedule a push: 8 hours gives 28800
        // seconds.
        int iGrowSec = (int)(GetGrowTime(_eStep) * 60 * 60);
        if (0 < iGrowSec)
        {
            // The shared id 1 replaces any push pending for another pot with this pot's time.
            LocalNotification.CancelNotification(1);

            bool        isVibration     = 0 < GameData.GetInstance().OptionInfo[2];
            string      pushString      = UnityEngine.Random.Range(0,2) == 0 ? "Push_2_1" : "Push_2_2";

            LocalNotification.SendNotification(1, iGrowSec, Localization.Get("Push_Title"), Localization.Get(pushString), new Color32(76, 189, 217, 255), false, isVibration, isVibration, "app_icon", LocalNotification.NotificationExecuteMode.Inexact);
        }
    }

    void ClosePlantStep()
    {
        for (int i = 0; i < PlantSteps.Length; ++i)
        {
            PlantSteps[i].gameObject.SetActive(false);
        }
    }
    void OpenPlantStep(EPlantStep _eStep)
    {
        for (int i = 0; i < PlantSteps.Length; ++i)
        {
            // The step's integer value indexes PlantSteps, so the array must be ordered the same
            // way as EPlantStep.
            PlantSteps[i].gameObject.SetActive(i == (int)_eStep);
        }
    }

    void SelectPotMenu(int _iNum)
    {
        for (int i = 0; i < PotMenu.Length; ++i)
        {
            // Marks only the chosen pot's menu as selected and clears all others.
            PotMenu[i].Select(_iNum == i);
        }
    }

    #endregion
    //==================================================================================================
}
