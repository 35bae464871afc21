/*
 * Drives one row of the shop list. An Init overload fills the labels, sprites and action button
 * from a closet, interior or etc record, and stores that record and its shop type for later
 * clicks. A click routes on AlreadyBuy: owned items are equipped, or for two etc entries an
 * external page opens, while unowned ones go through OnBuy. OnBuy either charges in-game currency
 * at once or starts a store purchase or rewarded ad, whose callback finishes the sale. Each
 * *BuyComplete method records and saves ownership in MouseManager or FarmManager and shows a
 * result popup. Init must run before any click, because eType, the data fields and buyCurrency are
 * all set there.
 */
using System;
using UnityEngine;

/// <summary>
/// Attached to each shop entry object, with its UI references wired as serialized fields. Several
/// setters check those references for null, so a prefab may leave some of them out.
/// </summary>
public class ShopCell : MonoBehaviour {
    [SerializeField]
    private UISprite img_Goods;
    [SerializeField]
    private UILabel txt_Name;
    [SerializeField]
    private UILabel txt_Contents;
    [SerializeField]
    private UILabel txt_Buy;
    [SerializeField]
    private UISprite img_Buy;
    [SerializeField]
    private UILabel txt_Use;
    [SerializeField]
    private UISprite img_Use;
    [SerializeField]
    private UILabel txt_Buff;
    [SerializeField]
    private UISprite img_Buff;
    [SerializeField]
    private GameObject btn_Preview;

    /// <summary>
    /// Only the record that matches eType is read. Init of one type does not clear the other two
    /// fields.
    /// </summary>
    private GDS_ClientDefine.GDS_ShopCloset ClosetData;
    private GDS_ClientDefine.GDS_ShopInterior InteriorData;
    private GDS_ClientDefine.GDS_ShopEtc EtcData;

    /// <summary>
    /// Selects which data field, buy path and use path every click handler follows.
    /// </summary>
    private GDE_Shop_Type eType = GDE_Shop_Type.GDE_Shop_Closet;
    /// <summary>
    /// Set by each Init branch from the manager that tracks ownership. True makes a click equip the
    /// item or open its page; false makes it start a purchase.
    /// </summary>
    private bool AlreadyBuy;
    /// <summary>
    /// Price built from Cost and Cost_Unit. Only the electricity payment and the electricity price
    /// label read it. Init clears it before adding, so the previous item's price is discarded.
    /// </summary>
    private BigData buyCurrency = new BigData();

    void Start() {
        // Applies a shared scale from UIManager when it asks for one, so cells added to the list
        // match its layout.
        if (MonoSingleton<UIManager>.instance.NeedCellScale) {
            this.gameObject.transform.localScale = MonoSingleton<UIManager>.instance.CellScale;
        }
    }

    /// <summary>
    /// Re-runs the Init overload for the current type with the stored record, so the button
    /// reflects purchases made since the last Init. When that record is null nothing happens, which
    /// means a gacha cell keeps its current look.
    /// </summary>
    public void Refresh() {
        switch (this.eType) {
            case GDE_Shop_Type.GDE_Shop_Closet:
                if (this.ClosetData != null) {
                    this.Init(this.ClosetData);
                }
                break;
            case GDE_Shop_Type.GDE_Shop_Interior:
                if (this.InteriorData != null) {
                    this.Init(this.InteriorData);
                }
                break;
            case GDE_Shop_Type.GDE_Shop_Etc:
                if (this.EtcData != null) {
                    this.Init(this.EtcData);
                }
                break;
        }
    }

    /// <summary>
    /// A null record turns the cell into the random costume draw entry instead of a regular item.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_ShopCloset _data) {
        this.eType = GDE_Shop_Type.GDE_Shop_Closet;

        if (_data != null) {
            this.ClosetData = _data;
            // The name key comes from GameDefine for this mouse and costume. The explanation uses
            // the same key with "_Explain" appended.
            this.SetName(Localization.Get(GameDefine.GetMouseName(_data.MouseType, _data.Costume)));
            this.SetImgGoods(GameDefine.GetMouseIconName(_data.MouseType, _data.Costume));
            this.SetContents(Localization.Get(string.Format("{0}_Explain", GameDefine.GetMouseName(_data.MouseType, _data.Costume))));
            this.SetClosetBuff(_data);
            this.buyCurrency.Clear();
            this.buyCurrency.Add(_data.Cost, _data.Cost_Unit);
            this.btn_Preview.SetActive(false);

            // Ownership decides between the use button and a buy or set-item button.
            this.AlreadyBuy = MonoSingleton<MouseManager>.instance.HasMouseCostume(_data.MouseType, _data.Costume);

            if (this.AlreadyBuy == true) {
                // The button reads as in use when the mouse's current costume iCostum equals this
                // item's Costume.
                this.SetBtn_Use(MonoSingleton<MouseManager>.instance.GetMouseInfo(_data.MouseType).iCostum == _data.Costume);
            }
            else {
                // IsSet 1 marks an item sold through the set offer. It gets a Detail button, and a
                // click opens the set popup instead of charging.
                if (_data.IsSet == 1) {
                    this.SetBtn_Promotion();
                }
                else {
                    this.SetBtn_Buy(_data.CostType, _data.Cost);
                }
            }
        }
        else {
            // Gacha entry: it has no record and no price. AlreadyBuy is false, so a click reaches
            // BuyCloset's null branch.
            this.ClosetData = null;
            this.SetName(Localization.Get("Gacha_Costume"));
            this.SetImgGoods("Icon_Gacha");
            this.SetContents(Localization.Get("Gacha_Drawing_Explain"));
            this.SetClosetBuff(null);
            this.btn_Preview.SetActive(false);
            this.buyCurrency.Clear();

            this.SetBtn_RandomGacha();

            this.AlreadyBuy = false;
        }
    }

    /// <summary>
    /// A null record only updates eType and leaves the previous contents on screen.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_ShopInterior _data) {
        this.eType = GDE_Shop_Type.GDE_Shop_Interior;

        if (_data != null) {
            this.InteriorData = _data;
            this.SetName(Localization.Get(GameDefine.GetInteriorName(_data.InteriorType, _data.Costume)));
            this.SetImgGoods(GameDefine.GetInteriorIconName(_data.InteriorType, _data.Costume));
            // The preview button appears only for background interiors.
            this.btn_Preview.SetActive(_data.InteriorType == GDE_Interior_Type.GDE_Interior_BG);

            // Costume 0 uses its own explanation key. Other costumes use one format string per
            // interior type, filled with the buff value.
            if (_data.Costume == 0) {
                this.SetContents(Localization.Get(string.Format("{0}_Explain", GameDefine.GetInteriorName(_data.InteriorType, _data.Costume))));
            }
            else {
                string _key = string.Empty;

                switch (_data.InteriorType) {
                    case GDE_Interior_Type.GDE_Interior_BG:
                        _key = "BG_Explain";
                        break;
                    case GDE_Interior_Type.GDE_Interior_Bowl:
                        _key = "Bowl_Explain";
                        break;
                    case GDE_Interior_Type.GDE_Interior_Farm_BG:
                        _key = "Farm_Explain";
                        break;
                    case GDE_Interior_Type.GDE_Interior_Farm_Pot:
                        _key = "Pot_Explain";
                        break;
                    case GDE_Interior_Type.GDE_Interior_Poo:
                        _key = "Poo_Explain";
                        break;
                    case GDE_Interior_Type.GDE_Interior_Lamp:
                        _key = "Lamp_Explain";
                        break;
                }

                // The buff is scaled by 0.1 and truncated. For example, Buff 155 gives 15.5, which
                // the int cast turns into 15.
                this.SetContents(string.Format(Localization.Get(_key), (int)(_data.Buff * 0.1f)));
            }

            this.SetInteriorBuff(_data);
            this.buyCurrency.Clear();
            this.buyCurrency.Add(_data.Cost, _data.Cost_Unit);

            // In the Playground scene ownership is checked in MouseManager. In any other scene it
            // is checked in FarmManager for the currently selected pot. The in-use check,
            // equipping and purchase recording use the same scene split.
            this.AlreadyBuy = (MonoSingleton<UIManager>.instance.GetGameScene() == EGameScene.Playground ?
                MonoSingleton<MouseManager>.instance.HasInteriorCostume(_data.InteriorType, _data.Costume) :
                MonoSingleton<FarmManager>.instance.HasFarmInteriorCostume_InCurrentPot(_data.InteriorType, _data.Costume));

            if (this.AlreadyBuy == true) {
                this.SetBtn_Use(MonoSingleton<UIManager>.instance.GetGameScene() == EGameScene.Playground ?
                    MonoSingleton<MouseManager>.instance.GetInteriorInfo(_data.InteriorType).iCostum == _data.Costume :
                    MonoSingleton<FarmManager>.instance.GetCurrntPotCostumeID(_data.InteriorType) == _data.Costume);
            }
            else {
                if (_data.IsSet == 1) {
                    this.SetBtn_Promotion();
                }
                else {
                    this.SetBtn_Buy(_data.CostType, _data.Cost);
                }
            }
        }
    }

    /// <summary>
    /// Several etc entries are one-off purchases identified by Name. Each named case checks its own
    /// saved flag and shows a purchased state instead of a price once owned. Any other name gets a
    /// plain buy button.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_ShopEtc _data) {
        this.eType = GDE_Shop_Type.GDE_Shop_Etc;

        if (_data != null) {

            this.EtcData = _data;
            this.SetName(Localization.Get(_data.Name));
            this.SetImgGoods(_data.Name);
            this.SetContents(Localization.Get((string.Format("{0}_Explain", _data.Name))));
            this.SetEtcBuff();

            this.buyCurrency.Clear();
            // Etc prices pass 0 as the unit instead of a field from the record.
            this.buyCurrency.Add(_data.Cost, 0);
            this.btn_Preview.SetActive(false);

            // The set offer never shows a price: it shows Detail until bought, then Purchased.
            if (_data.Name.Equals("Shop_SetItem")) {
                AlreadyBuy = MonoSingleton<MouseManager>.instance.HasShopEtcPurchaseData(1, true);

                if (AlreadyBuy == true) {
                    this.SetBtn_CanNotBuy();
                }
                else {
                    this.SetBtn_Promotion();
                }
            }
            else if (_data.Name.Equals("Shop_Friend")) {
                // Counts as owned only when both the no-ads and the three-friends purchases exist.
                // Buying just one of them leaves this bundle buyable.
                AlreadyBuy = MonoSingleton<MouseManager>.instance.HasNoADsShopEtcPurchaseData() && MonoSingleton<MouseManager>.instance.HasThreeFriendShopEtcPurchaseData();

                if (AlreadyBuy == true) {
                    this.SetBtn_CanNotBuy();
                }
                else {
                    this.SetBtn_Buy(_data.CostType, _data.Cost);
                }
            }
            else if (_data.Name.Equals("Shop_FriendOnly")) {
                AlreadyBuy = MonoSingleton<MouseManager>.instance.HasThreeFriendShopEtcPurchaseData();

                if (AlreadyBuy == true) {
                    this.SetBtn_CanNotBuy();
                }
                else {
                    this.SetBtn_Buy(_data.CostType, _data.Cost);
                }
            }
            else if (_data.Name.Equals("Shop_NoAD")) {
                AlreadyBuy = MonoSingleton<MouseManager>.instance.HasNoADsShopEtcPurchaseData();

                if (AlreadyBuy == true) {
                    this.SetBtn_CanNotBuy();
                }
                else {
                    this.SetBtn_Buy(_data.CostType, _data.Cost);
                }
            }
            else if (_data.Name.Equals("Shop_Facebook")) {
                // Once the stored flag exists the button becomes a plain link. Before that it
                // shows the like layout, and the first click stores the flag in BuyEtc.
                AlreadyBuy = MonoSingleton<MouseManager>.instance.HasShopEtcPurchaseData(13, false);

                if (AlreadyBuy == true) {
                    this.SetBtn_Link();
                }
                else {
                    this.SetBtn_Facebook();
                }
            }
            else if (_data.Name.Equals("Shop_LorreRel")) {
                // Owned is set unconditionally, so this entry always shows the link layout and a
                // click opens its page.
                AlreadyBuy = true;

                if (AlreadyBuy == true) {
                    this.SetBtn_Link();
                }
                else {
                    this.SetBtn_Facebook();
                }
            }
            else if (_data.Name.Equals("Shop_NoEnemy")) {
                // Checked against the no-debuff purchase, which OnEtcShop_PurchaseProcess stores
                // when this entry is bought.
                AlreadyBuy = MonoSingleton<MouseManager>.instance.HasNoDebuffShopEtcPurchaseData();

                if (AlreadyBuy == true) {
                    this.SetBtn_CanNotBuy();
                }
                else {
                    this.SetBtn_Buy(_data.CostType, _data.Cost);
                }
            }
            else {
                this.SetBtn_Buy(_data.CostType, _data.Cost);
            }
        }
    }

    /// <summary>
    /// Button handler. It plays the click sound, then does one of three things: equips an owned
    /// closet or interior item, opens the page of an owned link entry, or starts a purchase. An
    /// owned etc entry with any other name does nothing on click.
    /// </summary>
    public void OnClickEvnet() {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        if (AlreadyBuy == true) {
            if (this.eType == GDE_Shop_Type.GDE_Shop_Etc) {
                if (this.EtcData != null) {
                    if (this.EtcData.Name.Equals("Shop_Facebook")) {
                        Application.OpenURL("https://www.facebook.com/ExampleStudioGames/");
                    }
                    else if (this.EtcData.Name.Equals("Shop_LorreRel")) {
                        Application.OpenURL("http://onelink.to/examplestudio");
                    }
                }
            }
            else {
                this.OnChangeCostume();
            }
        }
        else {
            this.OnBuy();
        }
    }

    /// <summary>
    /// Only interior cells react. The static preview flag is set before the call, so it is already
    /// in place while TryChangeBGCostume runs.
    /// </summary>
    public void OnClickPreview() {
        switch (this.eType) {
            case GDE_Shop_Type.GDE_Shop_Interior: {
                    Window_Interior.EventInteriorPreview = true;
                    MonoSingleton<UIManager>.instance.TryChangeBGCostume(this.InteriorData.Costume);
                }
                break;
            default: {
                }
                break;
        }
    }

    #region Buy
    /// <summary>
    /// Sends the purchase to the buy method for the current shop type.
    /// </summary>
    private void OnBuy() {
        switch (this.eType) {
            case GDE_Shop_Type.GDE_Shop_Closet: {
                    this.BuyCloset();
                }
                break;
            case GDE_Shop_Type.GDE_Shop_Interior: {
                    this.BuyInterior();
                }
                break;
            case GDE_Shop_Type.GDE_Shop_Etc: {
                    this.BuyEtc();
                }
                break;
        }
    }

    /// <summary>
    /// With no record this is the gacha entry. It only opens a two-button confirmation popup whose
    /// action opens the random costume draw, and charges nothing here.
    /// </summary>
    private void BuyCloset() {
        if (this.ClosetData == null) {
            MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, Localization.Get("Gacha_Costume"), Localization.Get("Gacha_Explain"), new Action(MonoSingleton<UIManager>.instance.PopUpMgr.OpenRandomCostume), CurrencyDataType.SunSeed, 150, 0);
        }
        else {
            // Set items are sold through the set popup, so nothing is charged from this cell.
            if (this.ClosetData.IsSet == 1) {
                MonoSingleton<UIManager>.instance.PopUpMgr.OpenSetItem();
                return;
            }

            // CostCalculate returns false both when funds are short and for store or ad payments.
            // Store and ad payments finish later through OnCallBack_IAP_Process, so returning here
            // does not always mean the sale failed.
            if (false == this.CostCalculate(this.ClosetData.CostType, this.ClosetData.Cost)) {
                return;
            }

            this.CostumeBuyComplete();
        }
    }

    /// <summary>
    /// A null record ends the click without any effect.
    /// </summary>
    private void BuyInterior() {
        if (this.InteriorData == null) {
            return;
        }

        if (this.InteriorData.IsSet == 1) {
            MonoSingleton<UIManager>.instance.PopUpMgr.OpenSetItem();
            return;
        }

        if (false == this.CostCalculate(this.InteriorData.CostType, this.InteriorData.Cost)) {
            return;
        }

        this.InteriorBuyComplete();
    }

    /// <summary>
    /// Shop_SetItem only opens the set popup. Shop_Facebook opens its page and stores its purchase
    /// flag, then continues into CostCalculate with its cost type like any other entry.
    /// </summary>
    private void BuyEtc() {
        if (this.EtcData == null) {
            return;
        }

        if (this.EtcData.Name.Equals("Shop_SetItem")) {
            MonoSingleton<UIManager>.instance.PopUpMgr.OpenSetItem();
            return;
        }
        else if (this.EtcData.Name.Equals("Shop_Facebook")) {
            Application.OpenURL("https://www.facebook.com/ExampleStudioGames/");
            MonoSingleton<MouseManager>.instance.AddShopEtcPurchaseData(this.EtcData.ID);
            MonoSingleton<MouseManager>.instance.SaveShopEtcPurchaseData();
        }

        if (false == this.CostCalculate(this.EtcData.CostType, this.EtcData.Cost)) {
            return;
        }

        this.EtcBuyComplete();
    }

    /// <summary>
    /// Returns true only when the sale can complete right now. Electricity compares against and
    /// pays the BigData buyCurrency rather than _cost. SunSeed compares and subtracts _cost. Money
    /// and AD start an asynchronous store purchase or rewarded ad and return false. Goods returns
    /// true without charging anything.
    /// </summary>
    private bool CostCalculate(GDE_Currency_Type _type, int _cost) {
        switch (_type) {
            case GDE_Currency_Type.GDE_Currency_Electricity: {
                    // Any comparison result other than Low counts as enough money. Only then is
                    // the payment taken and true returned.
                    if (GameData.GetInstance().CompareWithCurrentMoney(this.buyCurrency.GetData()) != ECompareType.Low) {
                        GameData.GetInstance().MoneyPay(this.buyCurrency.GetData());
                        return true;
                    }
                    else {
                        // When funds are short, a one-button popup appears whose action opens the
                        // shop, and the method falls through to return false.
                        MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.OneBtn, Localization.Get("NotEnoughCurrency"), Localization.Get("NotEnoughCurrency_Explain_2"), new Action(MonoSingleton<UIManager>.instance.Btn_Shop), CurrencyDataType.None, 0, 0);
                    }
                }
                break;
            case GDE_Currency_Type.GDE_Currency_SunSeed: {
                    // The seed cost is compared as ulong and subtracted as int from the SunSeed
                    // balance.
                    if (GameData.GetInstance().CompareWithCurrencyData(CurrencyDataType.SunSeed, (ulong)_cost) != ECompareType.Low) {
                        GameData.GetInstance().SubData(CurrencyDataType.SunSeed, _cost);
                        return true;
                    }
                    else {
                        // Same shortage handling as electricity, but with a two-button popup and a
                        // different explanation key.
                        MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, Localization.Get("NotEnoughCurrency"), Localization.Get("NotEnoughCurrency_Explain"), new Action(MonoSingleton<UIManager>.instance.Btn_Shop), CurrencyDataType.None, 0, 0);
                    }
                }
                break;
            case GDE_Currency_Type.GDE_Currency_Money: {
                    string _productId = GetMoneyGoodsId();
                    // The product id comes from GetMoneyGoodsId. The sale completes only if the
                    // callback later reports Purchased.
                    MonoSingleton<GameManager>.instance.BuyProduct(_productId, OnCallBack_IAP_Process);
                }
                break;
            case GDE_Currency_Type.GDE_Currency_AD: {
                    // The ad result arrives in ADResult, which treats a granted reward like a
                    // completed store purchase.
                    MonoSingleton<GameManager>.instance.RequestAD(ADResult);
                }
                break;
            case GDE_Currency_Type.GDE_Currency_Goods: {
                    // 아이템 사용
                    return true;
                }
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// A rewarded ad counts as a completed purchase only when the reward was granted. An ad without
    /// a reward does nothing.
    /// </summary>
    public void ADResult(bool _bReward) {
        if (_bReward == true) {
            this.OnCallBack_IAP_Process(EPurchaserResult.Purchased);
        }
    }

    /// <summary>
    /// Completion path for store and ad payments, and any result other than Purchased is ignored.
    /// It reads eType and the data fields as they are when the callback runs, not as they were when
    /// the purchase started.
    /// </summary>
    private void OnCallBack_IAP_Process(EPurchaserResult _result) {
        if (_result != EPurchaserResult.Purchased) {
            return;
        }

        switch (this.eType) {
            case GDE_Shop_Type.GDE_Shop_Closet: {
                    this.CostumeBuyComplete();
                }
                break;
            case GDE_Shop_Type.GDE_Shop_Interior: {
                    this.InteriorBuyComplete();
                }
                break;
            case GDE_Shop_Type.GDE_Shop_Etc: {
                    this.EtcBuyComplete();
                }
                break;
        }
    }

    /// <summary>
    /// Grants the etc reward. Currency rewards add Reward to the matching balance. Goods rewards
    /// turn on a feature flag chosen by Name, then add and save this entry's purchase ID in
    /// MouseManager.
    /// </summary>
    private void OnEtcShop_PurchaseProcess() {
        switch (this.EtcData.RewardType) {
            case GDE_Currency_Type.GDE_Currency_SunSprout: {
                    GameData.GetInstance().AddData(CurrencyDataType.Sprout, this.EtcData.Reward);
                }
                break;
            case GDE_Currency_Type.GDE_Currency_SunSeed: {
                    GameData.GetInstance().AddData(CurrencyDataType.SunSeed, this.EtcData.Reward);
                }
                break;
            case GDE_Currency_Type.GDE_Currency_Poo: {
                    GameData.GetInstance().AddData(CurrencyDataType.Poo, this.EtcData.Reward);
                }
                break;
            case GDE_Currency_Type.GDE_Currency_Goods: {
                    // 스탯 적용
                    if (this.EtcData.Name.Equals("Shop_FriendOnly")) {
                        MonoSingleton<MouseManager>.instance.ThreeFriends = true;
                        MonoSingleton<MouseManager>.instance.AddShopEtcPurchaseData(this.EtcData.ID);
                        MonoSingleton<MouseManager>.instance.SaveShopEtcPurchaseData();
                    }
                    else if (this.EtcData.Name.Equals("Shop_NoAD")) {
                        MonoSingleton<GameManager>.instance.NoBanner = true;
                        // CheckBannerAD runs after NoBanner is set, so it sees the new value.
                        MonoSingleton<UIManager>.instance.MenuInfomation.CheckBannerAD();
                        MonoSingleton<MouseManager>.instance.AddShopEtcPurchaseData(this.EtcData.ID);
                        MonoSingleton<MouseManager>.instance.SaveShopEtcPurchaseData();
                    }
                    else if (this.EtcData.Name.Equals("Shop_Friend")) {
                        // The Shop_Friend bundle applies both the no-banner and the three-friends
                        // effects and stores a single purchase ID.
                        MonoSingleton<GameManager>.instance.NoBanner = true;
                        MonoSingleton<UIManager>.instance.MenuInfomation.CheckBannerAD();
                        MonoSingleton<MouseManager>.instance.ThreeFriends = true;
                        MonoSingleton<MouseManager>.instance.AddShopEtcPurchaseData(this.EtcData.ID);
                        MonoSingleton<MouseManager>.instance.SaveShopEtcPurchaseData();
                    }
                    else if (this.EtcData.Name.Equals("Shop_NoEnemy")) {
                        MonoSingleton<GameManager>.instance.NoDebuff = true;
                        MonoSingleton<MouseManager>.instance.AddShopEtcPurchaseData(this.EtcData.ID);
                        MonoSingleton<MouseManager>.instance.SaveShopEtcPurchaseData();
                    }
                }
                break;
        }
    }
    #endregion

    #region Use
    /// <summary>
    /// Equips the stored item. The closet path also makes the mouse object jump, except for
    /// GDE_Wheel. The interior path uses MouseManager in Playground and FarmManager in other
    /// scenes.
    /// </summary>
    private void OnChangeCostume() {
        switch (this.eType) {
            case GDE_Shop_Type.GDE_Shop_Closet: {
                    MonoSingleton<MouseManager>.instance.TryChangeCostume(this.ClosetData.MouseType, this.ClosetData.Costume);

                    if (ClosetData.MouseType != GDE_Mouse_Type.GDE_Wheel)
                        MonoSingleton<MouseManager>.instance.GetMouseObj(ClosetData.MouseType).Jump(EBuffType.None);
                }
                break;
            case GDE_Shop_Type.GDE_Shop_Interior: {
                    if (MonoSingleton<UIManager>.instance.GetGameScene() == EGameScene.Playground) {
                        MonoSingleton<MouseManager>.instance.TryInteriorCostume(this.InteriorData.InteriorType, this.InteriorData.Costume);
                    }
                    else {
                        MonoSingleton<FarmManager>.instance.TryInteriorCostume(this.InteriorData.InteriorType, this.InteriorData.Costume);
                    }
                }
                break;
            case GDE_Shop_Type.GDE_Shop_Etc: {
                }
                break;
        }
    }
    #endregion

    #region SetUI
    private void SetName(string _strName) {
        if (this.txt_Name != null) {
            this.txt_Name.text = _strName;
        }
    }

    /// <summary>
    /// MakePixelPerfect resizes the widget to the new sprite's native size, because item icons
    /// differ in size.
    /// </summary>
    private void SetImgGoods(string _strImg) {
        if (this.img_Goods != null) {
            this.img_Goods.spriteName = _strImg;
            this.img_Goods.MakePixelPerfect();
        }
    }

    private void SetContents(string _strContents) {
        if (this.txt_Contents != null) {
            this.txt_Contents.text = _strContents;
        }
    }

    /// <summary>
    /// Hidden when the record is null or its buff is zero. For example, Buff 250 shows "+25%". The
    /// icon is "Icon_finger" for GDE_Wheel and "Icon_Clock" for other mice.
    /// </summary>
    private void SetClosetBuff(GDS_ClientDefine.GDS_ShopCloset _data) {
        if (_data != null && _data.Buff != 0) {
            this.txt_Buff.gameObject.SetActive(true);
            this.img_Buff.gameObject.SetActive(true);
            this.txt_Buff.text = string.Format("+{0}%", (int)(_data.Buff * 0.1f));
            this.img_Buff.spriteName = (_data.MouseType == GDE_Mouse_Type.GDE_Wheel ? "Icon_finger" : "Icon_Clock");
        }
        else {
            this.txt_Buff.gameObject.SetActive(false);
            this.img_Buff.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Interior and etc cells never show the buff widgets. Interior buff values appear only inside
    /// the contents text.
    /// </summary>
    private void SetInteriorBuff(GDS_ClientDefine.GDS_ShopInterior _data) {
        this.txt_Buff.gameObject.SetActive(false);
        this.img_Buff.gameObject.SetActive(false);
    }

    private void SetEtcBuff() {
        this.txt_Buff.gameObject.SetActive(false);
        this.img_Buff.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unowned priced item. Real-money items show no currency sprite, and their price label sits at
    /// x 0 instead of the x 11 used when an icon is shown.
    /// </summary>
    private void SetBtn_Buy(GDE_Currency_Type _CurrencyType, int _iCost) {
        if (this.img_Buy != null) {
            if (_CurrencyType == GDE_Currency_Type.GDE_Currency_Money) {
                this.img_Buy.gameObject.SetActive(false);
            }
            else {
                this.img_Buy.gameObject.SetActive(true);
                this.img_Buy.spriteName = GameDefine.GetCurrencyImg(_CurrencyType);
            }
        }

        if (this.txt_Buy != null) {
            this.txt_Buy.gameObject.SetActive(true);
            switch (_CurrencyType) {
                case GDE_Currency_Type.GDE_Currency_Money: {
                        this.txt_Buy.gameObject.transform.localPosition = new Vector3(0, 29.41f, 0);
                        string strPrice = MonoSingleton<GameManager>.instance.GetProductPriceString(GetMoneyGoodsId());
                        // When the store has no price string, it falls back to the record's cost
                        // with a won sign and thousands separators. For example, 12000 gives
                        // ￦12,000.
                        this.txt_Buy.text = string.IsNullOrEmpty(strPrice) == true ? string.Format("￦{0:n0}", _iCost) : strPrice;
                    }
                    break;
                case GDE_Currency_Type.GDE_Currency_Electricity: {
                        this.txt_Buy.gameObject.transform.localPosition = new Vector3(11.0f, 29.41f, 0);
                        // Electricity prices are shown through the BigData text form instead of
                        // the plain int cost.
                        this.txt_Buy.text = this.buyCurrency.GetValString();
                    }
                    break;
                case GDE_Currency_Type.GDE_Currency_AD: {
                        this.txt_Buy.gameObject.transform.localPosition = new Vector3(11.0f, 29.41f, 0);
                        this.txt_Buy.text = Localization.Get("Show_AD");
                    }
                    break;
                default:
                    {
                        this.txt_Buy.gameObject.transform.localPosition = new Vector3(11.0f, 29.41f, 0);
                        // SunSeed and the other currencies show the raw cost number beside their
                        // currency icon.
                        this.txt_Buy.text = _iCost.ToString();
                    }
                    break;
            }
        }

        if (this.txt_Use != null) {
            // Every two-label layout lowers the button text to y -10. The single-label layouts
            // center it at zero.
            this.txt_Use.transform.localPosition = new Vector3(0f, -10f, 0f);
            this.txt_Use.text = Localization.Get("Buy");
        }

        if (this.img_Use != null) {
            this.img_Use.spriteName = "Icon_LevelUP01";
        }
    }

    /// <summary>
    /// Set-item layout: no currency icon, the upper label reads SetItem and the button reads
    /// Detail, matching the set popup a click opens.
    /// </summary>
    private void SetBtn_Promotion() {
        this.txt_Buy.gameObject.transform.localPosition = new Vector3(0, 29.41f, 0);

        if (this.img_Buy != null) {
            this.img_Buy.gameObject.SetActive(false);
        }

        if (this.txt_Buy != null) {
            this.txt_Buy.text = Localization.Get("SetItem");
        }

        if (this.txt_Use != null) {
            this.txt_Use.transform.localPosition = new Vector3(0f, -10f, 0f);
            this.txt_Use.text = Localization.Get("Detail");
        }

        if (this.img_Use != null) {
            this.img_Use.spriteName = "Icon_LevelUP01";
        }
    }

    /// <summary>
    /// Gacha layout. Both upper labels are hidden and the centered button text invites a draw, with
    /// the "Button2" sprite.
    /// </summary>
    private void SetBtn_RandomGacha() {
        this.txt_Buy.gameObject.transform.localPosition = new Vector3(0, 29.41f, 0);

        if (this.img_Buy != null) {
            this.img_Buy.gameObject.SetActive(false);
        }

        if (this.txt_Buy != null) {
            this.txt_Buy.gameObject.SetActive(false);
        }

        if (this.txt_Use != null) {
            this.txt_Use.transform.localPosition = Vector3.zero;
            this.txt_Use.text = Localization.Get("Gacha_Drawing");
        }

        if (this.img_Use != null) {
            this.img_Use.spriteName = "Button2";
        }
    }

    /// <summary>
    /// Unclaimed Shop_Facebook layout: the upper label reads Like and the button reads Move.
    /// </summary>
    private void SetBtn_Facebook() {
        this.txt_Buy.gameObject.transform.localPosition = new Vector3(0, 29.41f, 0);

        if (this.img_Buy != null) {
            this.img_Buy.gameObject.SetActive(false);
        }

        if (this.txt_Buy != null) {
            this.txt_Buy.text = Localization.Get("Like");
        }

        if (this.txt_Use != null) {
            this.txt_Use.transform.localPosition = new Vector3(0f, -10f, 0f);
            this.txt_Use.text = Localization.Get("Move");
        }

        if (this.img_Use != null) {
            this.img_Use.spriteName = "Icon_LevelUP01";
        }
    }

    /// <summary>
    /// Link layout used once a link entry is owned. Only the centered Move button text stays
    /// visible.
    /// </summary>
    private void SetBtn_Link() {
        this.txt_Buy.gameObject.transform.localPosition = new Vector3(0, 29.41f, 0);

        if (this.img_Buy != null) {
            this.img_Buy.gameObject.SetActive(false);
        }

        if (this.txt_Buy != null) {
            this.txt_Buy.gameObject.SetActive(false);
        }

        if (this.txt_Use != null) {
            this.txt_Use.transform.localPosition = Vector3.zero;
            this.txt_Use.text = Localization.Get("Move");
        }

        if (this.img_Use != null) {
            this.img_Use.spriteName = "Button2";
        }
    }

    /// <summary>
    /// One-off etc purchase already owned: only a centered Purchased label stays visible.
    /// </summary>
    private void SetBtn_CanNotBuy() {
        this.txt_Buy.gameObject.transform.localPosition = new Vector3(0, 29.41f, 0);

        if (this.img_Buy != null) {
            this.img_Buy.gameObject.SetActive(false);
        }

        if (this.txt_Buy != null) {
            this.txt_Buy.gameObject.SetActive(false);
        }

        if (this.txt_Use != null) {
            this.txt_Use.transform.localPosition = Vector3.zero;
            this.txt_Use.text = Localization.Get("Purchased");
        }

        if (this.img_Use != null) {
            this.img_Use.spriteName = "Button2";
        }
    }

    /// <summary>
    /// Owned closet or interior item. Purchased stays above, and the button reads BeInUse with
    /// sprite "Icon_LevelUP02" when equipped, or Use with "Icon_LevelUP01" when not.
    /// </summary>
    private void SetBtn_Use(bool bUse) {
        this.txt_Buy.gameObject.transform.localPosition = new Vector3(0, 29.41f, 0);

        if (this.img_Buy != null) {
            this.img_Buy.gameObject.SetActive(false);
        }

        if (this.txt_Buy != null) {
            this.txt_Buy.gameObject.SetActive(true);
            this.txt_Buy.text = Localization.Get("Purchased");
        }

        if (this.txt_Use != null) {
            this.txt_Use.transform.localPosition = new Vector3(0f, -10f, 0f);
            this.txt_Use.text = bUse ? Localization.Get("BeInUse") : Localization.Get("Use");
        }

        if (this.img_Use != null) {
            this.img_Use.spriteName = bUse ? "Icon_LevelUP02" : "Icon_LevelUP01";
        }
    }
    #endregion

    #region Method
    /// <summary>
    /// Store product id for the current item. Closet ids come from mouse type and costume, and etc
    /// ids from Name. Interior items get an empty string because their type has no case.
    /// </summary>
    private string GetMoneyGoodsId() {
        string _strGoodsId = string.Empty;

        switch (this.eType) {
            case GDE_Shop_Type.GDE_Shop_Closet: {
                    _strGoodsId = GameDefine.GetPurchaserID(this.ClosetData.MouseType, this.ClosetData.Costume);
                }
                break;
            case GDE_Shop_Type.GDE_Shop_Etc: {
                    _strGoodsId = GameDefine.GetPurchaserID(this.EtcData.Name);
                }
                break;
        }

        return _strGoodsId;
    }

    /// <summary>
    /// Ownership is recorded and saved before any popup opens. GDE_Wheel costumes show a generic
    /// completion popup and are equipped at once. Other mice open the costume popup and are not
    /// equipped here.
    /// </summary>
    private void CostumeBuyComplete()
    {
        MonoSingleton<MouseManager>.instance.AddMouseCostumePurchaseData(this.ClosetData.MouseType, this.ClosetData.Costume);
        MonoSingleton<MouseManager>.instance.SaveMouseCostumePurchaseData();

        if (this.ClosetData.MouseType== GDE_Mouse_Type.GDE_Wheel)
        {
            MonoSingleton<UIManager>.instance.PopUpMgr.OpenBuyComplete(Localization.Get(GameDefine.GetMouseName(this.ClosetData.MouseType, this.ClosetData.Costume)), Localization.Get(string.Format("{0}_Explain", GameDefine.GetMouseName(this.ClosetData.MouseType, this.ClosetData.Costume))), GameDefine.GetMouseIconName(this.ClosetData.MouseType, this.ClosetData.Costume));
            this.OnChangeCostume();
        }
        else
        {
            MonoSingleton<UIManager>.instance.PopUpMgr.OpenCostume(this.ClosetData.MouseType, this.ClosetData.Costume);
        }
    }

    /// <summary>
    /// In Playground the purchase is stored in MouseManager. In other scenes it is stored for
    /// FarmManager's current pot. The explanation key and the buff arithmetic match the interior
    /// Init, and the item is equipped right after the popup.
    /// </summary>
    private void InteriorBuyComplete() {
        if (MonoSingleton<UIManager>.instance.GetGameScene() == EGameScene.Playground) {
            MonoSingleton<MouseManager>.instance.AddInteriorCostumePurchaseData(this.InteriorData.InteriorType, this.InteriorData.Costume);
            MonoSingleton<MouseManager>.instance.SaveInteriorCostumePurchaseData();
        }
        else {
            MonoSingleton<FarmManager>.instance.AddFarmInteriorCostumePurchaseData(this.InteriorData.InteriorType, MonoSingleton<FarmManager>.instance.CurrentPot, this.InteriorData.Costume);
            MonoSingleton<FarmManager>.instance.SavePlantCostumePurchaseData();
        }

        string _key = string.Empty;
        switch (this.InteriorData.InteriorType) {
            case GDE_Interior_Type.GDE_Interior_BG:
                _key = "BG_Explain";
                break;
            case GDE_Interior_Type.GDE_Interior_Bowl:
                _key = "Bowl_Explain";
                break;
            case GDE_Interior_Type.GDE_Interior_Farm_BG:
                _key = "Farm_Explain";
                break;
            case GDE_Interior_Type.GDE_Interior_Farm_Pot:
                _key = "Pot_Explain";
                break;
            case GDE_Interior_Type.GDE_Interior_Poo:
                _key = "Poo_Explain";
                break;
            case GDE_Interior_Type.GDE_Interior_Lamp:
                _key = "Lamp_Explain";
                break;
        }

        MonoSingleton<UIManager>.instance.PopUpMgr.OpenBuyComplete(Localization.Get(GameDefine.GetInteriorName(this.InteriorData.InteriorType, this.InteriorData.Costume)), string.Format(Localization.Get(_key), (int)(this.InteriorData.Buff * 0.1f)), GameDefine.GetInteriorIconName(this.InteriorData.InteriorType, this.InteriorData.Costume));
        this.OnChangeCostume();
    }

    /// <summary>
    /// Applies the reward, then shows the popup using Name as the icon. Refresh then re-runs Init,
    /// so one-off entries switch to their purchased state right away.
    /// </summary>
    private void EtcBuyComplete() {
        this.OnEtcShop_PurchaseProcess();

        MonoSingleton<UIManager>.instance.PopUpMgr.OpenBuyComplete(Localization.Get(this.EtcData.Name), Localization.Get(string.Format("{0}_Explain", this.EtcData.Name)), this.EtcData.Name);
        this.Refresh();
    }
    #endregion
}
