/*
 * Spawns each kind of popup as an NGUI child of this object from a serialized prefab, resets its
 * scale, fills in its text or content, and calls Init with a button layout, an optional Yes
 * action, ClearPopUp as the No action and any int parameters that popup type uses. PopUp.Init adds
 * each instance to CurPopUp, which holds open popups in opening order and is used for depth
 * stacking; PopUp.End removes it again. The random-costume flow picks a costume for a random
 * mouse, records it as purchased if it is not owned, and can chain a second draw through the
 * popup's Yes button.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PopUpManager : MonoBehaviour
{
    [SerializeField] private UI_PopUp_BuyComplete   BuyCompletePrefab;
    [SerializeField] private UI_PopUp_Harvest       HarvestPrefab;
    [SerializeField] private UI_PopUp_RequestAssessment RequestAssessmentPrefab;
    [SerializeField] private UI_PopUp_SetItem       SetItemPrefab;
    [SerializeField] private UI_PopUp_Option        OptionPrefab;
    [SerializeField] private UI_PopUp_OutOfTime     OutofTimePrefab;
    [SerializeField] private UI_PopUp_DailyReward   DailyPrefab;
    [SerializeField] private UI_PopUp_LuckyBag      LuckyBagPrefab;
    [SerializeField] private UI_PopUp_Camera        CameraPrefab;
    [SerializeField] private UI_PopUp_Roulette      RoulettePrefab;
    [SerializeField] private UI_PopUp_Costume       CostumePrefab;
    [SerializeField] private UI_PopUp_Box           BoxPrefab;
    
    /// <summary>
    /// Ordered oldest to newest; PopUp.InitDetail reads the last entry to place a new popup one
    /// depth above it.
    /// </summary>
    public List<PopUp> CurPopUp = new List<PopUp>();

    /// <summary>
    /// Linear scan on Type, which each subclass sets in its InitDetail, so a popup is found only
    /// after its Init has run.
    /// </summary>
    public bool IsOnPopUp(PopUpType _eType)
    {
        for (int i = 0; i < CurPopUp.Count; ++i)
        {
            if (CurPopUp[i].Type == _eType)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Destroys every popup object directly, without calling End or any stored callback, then
    /// empties the list in one step instead of removing entries while looping.
    /// </summary>
    public void ClearAllPopUp()
    {
        for (int i = 0; i < CurPopUp.Count; ++i)
            Destroy(CurPopUp[i].gameObject);
        CurPopUp.Clear();
    }

    void BG_Active(bool _bActive)
    {
        if (_bActive)
        {
        }
        else
        {
            if (1 == CurPopUp.Count)
            {

            }
        }
    }

    /// <summary>
    /// _eType, _iCount and _iUnit reach UI_PopUp_Box.InitDetail as parameters 0, 1 and 2, which set
    /// the price shown on the Yes button and charged when it is confirmed.
    /// </summary>
    public void OpenPopUp(PopUpBtnType _ePopUpType, string _strTitle, string _strContents, Action _EventOk, CurrencyDataType _eType, int _iCount, int _iUnit)
    {
        BG_Active(true);

        UI_PopUp_Box Box = NGUITools.AddChild(this.gameObject, BoxPrefab.gameObject).GetComponent<UI_PopUp_Box>();
        Box.transform.localScale = Vector3.one;
        Box.SetText(_strTitle, _strContents);
        Box.Init(_ePopUpType, _EventOk, ClearPopUp, (int)_eType, _iCount, _iUnit);
    }

    /// <summary>
    /// Passes 0 as the only parameter, so the box reads currency type 0; the labels set by
    /// BtnString afterwards replace the ones written during Init.
    /// </summary>
    public void OpenPermissionPopUp(string _strTitle, string _strContents, string _strYes, string _strNo, Action _EventOk)
    {
        BG_Active(true);

        UI_PopUp_Box Box = NGUITools.AddChild(this.gameObject, BoxPrefab.gameObject).GetComponent<UI_PopUp_Box>();
        Box.transform.localScale = Vector3.one;
        Box.SetText(_strTitle, _strContents);
        Box.Init(PopUpBtnType.TwoBtn, _EventOk, ClearPopUp, 0);
        Box.BtnString(_strYes, _strNo);
    }

    public void OpenBuyComplete(string _strTitle, string _strContents, string _imgName)
    {
        BG_Active(true);

        UI_PopUp_BuyComplete BuyComplete = NGUITools.AddChild(this.gameObject, BuyCompletePrefab.gameObject).GetComponent<UI_PopUp_BuyComplete>();
        BuyComplete.transform.localScale = Vector3.one;
        BuyComplete.SetText(_strTitle, _strContents);
        BuyComplete.SetImg(_imgName);
        BuyComplete.Init(PopUpBtnType.OneBtn, null, ClearPopUp);
    }

    public void OpenHarvest(string _strContents)
    {
        BG_Active(true);

        UI_PopUp_Harvest Harvest = NGUITools.AddChild(this.gameObject, HarvestPrefab.gameObject).GetComponent<UI_PopUp_Harvest>();
        Harvest.transform.localScale = Vector3.one;
        Harvest.SetText(string.Empty, _strContents);
        Harvest.Init(PopUpBtnType.OneBtn, null, ClearPopUp);
    }

    public void OpenRequestAssessment()
    {
        BG_Active(true);

        UI_PopUp_RequestAssessment RequestAssessment = NGUITools.AddChild(this.gameObject, RequestAssessmentPrefab.gameObject).GetComponent<UI_PopUp_RequestAssessment>();
        RequestAssessment.transform.localScale = Vector3.one;
        RequestAssessment.Init(PopUpBtnType.TwoBtn, null, ClearPopUp);
    }

    public void OpenSetItem()
    {
        BG_Active(true);

        UI_PopUp_SetItem Set_Item = NGUITools.AddChild(this.gameObject, SetItemPrefab.gameObject).GetComponent<UI_PopUp_SetItem>();
        Set_Item.transform.localScale = Vector3.one;
        Set_Item.Init(PopUpBtnType.OneBtn, null, ClearPopUp);
    }

    public void OpenOption()
    {
        BG_Active(true);

        UI_PopUp_Option Option = NGUITools.AddChild(this.gameObject, OptionPrefab.gameObject).GetComponent<UI_PopUp_Option>();
        Option.transform.localScale = Vector3.one;
        Option.Init(PopUpBtnType.OneBtn, null, ClearPopUp);
    }

    public void OpenOutofTimeReward(List<long> data, bool _bNeedAd)
    {
        BG_Active(true);
        UI_PopUp_OutOfTime OutOfTime = NGUITools.AddChild(this.gameObject, OutofTimePrefab.gameObject).GetComponent<UI_PopUp_OutOfTime>();
        OutOfTime.transform.localScale = Vector3.one;
        // The ad flag is passed as the int parameter 1 or 0, and the rewards are set after Init.
        OutOfTime.Init(PopUpBtnType.OneBtn, null, ClearPopUp, _bNeedAd ? 1 : 0);
        OutOfTime.SetReward(data);
    }

    /// <summary>
    /// The reward amount, 15 unless given, is passed to the popup as its first int parameter.
    /// </summary>
    public void OpenDailyReward(int reward = 15)
    {
        BG_Active(true);
        UI_PopUp_DailyReward Daily = NGUITools.AddChild(this.gameObject, DailyPrefab.gameObject).GetComponent<UI_PopUp_DailyReward>();
        Daily.transform.localScale = Vector3.one;
        Daily.Init(PopUpBtnType.OneBtn, null, ClearPopUp, reward);
    }

    public void OpenLuckyBag()
    {
        BG_Active(true);

        UI_PopUp_LuckyBag Lucky = NGUITools.AddChild(this.gameObject, LuckyBagPrefab.gameObject).GetComponent<UI_PopUp_LuckyBag>();
        Lucky.transform.localScale = Vector3.one;
        Lucky.Init(PopUpBtnType.OneBtn, null, ClearPopUp);
    }

    public void OpenCamera(Texture2D _texture)
    {
        BG_Active(true);

        UI_PopUp_Camera Camera = NGUITools.AddChild(this.gameObject, CameraPrefab.gameObject).GetComponent<UI_PopUp_Camera>();
        Camera.transform.localScale = Vector3.one;
        Camera.Init(PopUpBtnType.TwoBtn, null, ClearPopUp);
        Camera.ImgLoad(_texture);
    }

    public void OpenRoulette(EBuffType _eType)
    {
        BG_Active(true);

        UI_PopUp_Roulette Roulette = NGUITools.AddChild(this.gameObject, RoulettePrefab.gameObject).GetComponent<UI_PopUp_Roulette>();
        Roulette.transform.localScale = Vector3.one;
        Roulette.Init(PopUpBtnType.TwoBtn, null, ClearPopUp, (int)_eType);
    }

    public void OpenCostume(GDE_Mouse_Type _eType, int _iCostume)
    {
        BG_Active(true);
        
        UI_PopUp_Costume Costume = NGUITools.AddChild(this.gameObject, CostumePrefab.gameObject).GetComponent<UI_PopUp_Costume>();
        Costume.transform.localScale = Vector3.one;
        // The second parameter is -1 when the costume number is 0 and 0 otherwise; the mouse type
        // and the costume follow as the third and fourth parameters.
        Costume.Init(PopUpBtnType.OneBtn, null, ClearPopUp, 0, _iCostume == 0 ? -1 : 0, (int)_eType, _iCostume);
    }

    public void OpenRandomCostume()
    {
        RandomCostume(false);
    }
    public void OpenRandomCostumeSecond()
    {
        RandomCostume(true);
    }

    /// <summary>
    /// Draws a random mouse and one of its non-set closet entries, grants the costume if it is not
    /// yet owned, then shows it. When _bLast is false and the costume was already owned, the popup
    /// gets two buttons with OpenRandomCostumeSecond as Yes, which allows one redraw. The redraw
    /// passes true, so its popup has a single button and no Yes action.
    /// </summary>
    private void RandomCostume(bool _bLast = false)
    {
        Mouse tempMouse = MonoSingleton<MouseManager>.instance.GetRandomMouseObj();
        int _iCostume = 0;

        List<GDS_ClientDefine.GDS_ShopCloset>   tempList;
        // If the mouse type has no closet list, _iCostume stays 0.
        if (GameData.GetInstance().DB_ShopClosetDataMgr.TryGetValue(tempMouse.GetMouseType(), out tempList))
        {
            List<GDS_ClientDefine.GDS_ShopCloset> NotSetList = new List<GDS_ClientDefine.GDS_ShopCloset>();
            for (int i = 0; i < tempList.Count; ++i)
            {
                if (1 != tempList[i].IsSet)
                    NotSetList.Add(tempList[i]);
            }

            // Unity's integer Range excludes its upper bound, so with five candidates random falls
            // between 1 and 4. The bound check leaves _iCostume at 0 when the drawn index is not
            // inside the list.
            int random = UnityEngine.Random.Range(1, NotSetList.Count);
            if (random < NotSetList.Count)
                _iCostume = NotSetList[random].Costume;
        }

        BG_Active(true);

        UI_PopUp_Costume Costume = NGUITools.AddChild(this.gameObject, CostumePrefab.gameObject).GetComponent<UI_PopUp_Costume>();
        Costume.transform.localScale = Vector3.one;

        // Ownership is checked before the grant, so bHasMouseCostume reflects the state before
        // this draw. It selects both the button layout and the status parameter passed to the
        // popup.
        bool bHasMouseCostume = MonoSingleton<MouseManager>.instance.HasMouseCostume(tempMouse.GetMouseType(), _iCostume);
        if (false == bHasMouseCostume)
        {
            MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData(tempMouse.GetMouseType(), _iCostume);
            MonoSingleton<MouseManager>.instance.SaveMouseCostumePurchaseData();
        }

        if (_bLast)
            Costume.Init(PopUpBtnType.OneBtn, null, ClearPopUp, 1, bHasMouseCostume ? 2 : 0, (int)tempMouse.GetMouseType(), _iCostume);
        else
            Costume.Init(bHasMouseCostume ? PopUpBtnType.TwoBtn : PopUpBtnType.OneBtn, OpenRandomCostumeSecond, ClearPopUp, 1, bHasMouseCostume ? 1 : 0, (int)tempMouse.GetMouseType(), _iCostume);
        
    }

    /// <summary>
    /// Every Open method here passes this as the No action. In the Box and BuyComplete popups it
    /// runs inside OnEvent_No before End removes the popup, so a count of 1 means the popup now
    /// closing is the last one.
    /// </summary>
    public void ClearPopUp()
    {
        if (1 == CurPopUp.Count)
        {
            BG_Active(false);
        }
    }
}
