/*
 * Keeps the currency bar in step with GameData. OnEnable fills the per-tap and per-second labels,
 * subscribes to GameData's static change events and asks GameData to refresh its currencies.
 * OnDisable unsubscribes the same handlers. Electricity changes also replay a scale pulse on the
 * money label. The bar moves down when a banner ad shows and can swap its default info for a text
 * line.
 */
using UnityEngine;

public class UI_Money : MonoBehaviour
{
    [SerializeField]
    UILabel MyMoney;
    /// <summary>
    /// Not serialized; it is looked up on the money label in Start.
    /// </summary>
    TweenScale MyMoneyEffect;
    [SerializeField]
    UILabel ChargePerClick;
    [SerializeField]
    UILabel ChargePerSec;
    [SerializeField]
    UILabel MySeed;
    [SerializeField]
    UILabel MyPoo;
	[SerializeField]
	UILabel MySprout;
    [SerializeField]
    GameObject MenuDefaultInfo;
    [SerializeField]
    UILabel MenuOtherInfo;
    [SerializeField]
    UISprite ImgPoo;

    /// <summary>
    /// Default bar position, and a position 100 units lower used while the banner is shown.
    /// </summary>
    Vector3 defaultPos = new Vector3(0f, 586f, 0f);
    Vector3 AdPos = new Vector3(0f, 486f, 0f);

    // Use this for initialization
    void Start ()
    {
        if (null != MyMoney)
        {
            MyMoney.text = string.Format("{0}", GameData.GetInstance().GetString_Electricity());
            MyMoneyEffect = MyMoney.gameObject.GetComponent<TweenScale>();
        }
    }

    /// <summary>
    /// Shows or hides the banner from GameManager's NoBanner flag and moves the bar to match.
    /// </summary>
    public void CheckBannerAD()
    {
        if(MonoSingleton<GameManager>.instance.NoBanner)
        {
            MonoSingleton<GameManager>.instance.BannerAdHide();
            transform.localPosition = defaultPos;
        }
        else
        {
            MonoSingleton<GameManager>.instance.BannerAdShow();
            transform.localPosition = AdPos;
        }
    }

    void OnEnable()
    {
        ChangeElectricity_PerClickInfo();
        ChangeElectricity_PerSecInfo();

        // The static events would keep calling this bar while it is disabled, so every += here
        // needs its -= in OnDisable; otherwise each enable adds another copy of a handler.
        GameData.OnEventChangeElectricity += ChangeElectricityInfo;
        GameData.OnEventChangeElectricity_Per_Tap += ChangeElectricity_PerClickInfo;
        GameData.OnEventChangeElectricity_Per_Sec += ChangeElectricity_PerSecInfo;
        GameData.OnEventChangeCurrency_SunSeed += ChangeSunSeedInfo;
        GameData.OnEventChangeCurrency_Poo += ChangePooInfo;
		GameData.OnEventChangeCurrency_Sprout += ChangeSproutInfo;

        // Called only after subscribing, so any change events it raises reach this bar.
        GameData.GetInstance().RefreshCurrencyData();
    }

    void OnDisable()
    {
        GameData.OnEventChangeElectricity -= ChangeElectricityInfo;
        GameData.OnEventChangeElectricity_Per_Tap -= ChangeElectricity_PerClickInfo;
        GameData.OnEventChangeElectricity_Per_Sec -= ChangeElectricity_PerSecInfo;
        GameData.OnEventChangeCurrency_SunSeed -= ChangeSunSeedInfo;
        GameData.OnEventChangeCurrency_Poo -= ChangePooInfo;
        GameData.OnEventChangeCurrency_Sprout -= ChangeSproutInfo;
    }

    // Update /////////////////////////////////////////////////////////
    private void ChangeElectricityInfo(string _strElec)
    {  
        if (null != MyMoney)
        {
            MyMoney.text =  _strElec;                                    
        }

        // OnEnable runs before Start on first activation, so updates arriving then find this null
        // and skip the pulse; later ones rewind and replay it.
        if(null != MyMoneyEffect)
        {
            MyMoneyEffect.ResetToBeginning();
            MyMoneyEffect.enabled = true;
        }

        if (null != ImgPoo)
        {
            // The poo icon is resized to its sprite's native size on every electricity update.
            ImgPoo.MakePixelPerfect();
        }
    }

    private void ChangeElectricity_PerClickInfo()
    {
        if (null != ChargePerClick)
        {
            ChargePerClick.text = string.Format("{0}", GameData.GetInstance().GetString_ChargePerTep(true));
        }
    }

    private void ChangeElectricity_PerSecInfo()
    {
        if (null != ChargePerSec)
        {
            ChargePerSec.text = string.Format("{0}", GameData.GetInstance().GetString_ChargePerSec(true));
        }
    }

    private void ChangeSunSeedInfo(string _strData)
    {
        if( null != MySeed )
        {
            MySeed.text = _strData;
        }
    }

    private void ChangePooInfo(string _strData)
    {
        if( null != MyPoo )
        {
            MyPoo.text = _strData;
        }
    }

	private void ChangeSproutInfo(string _strData)
	{
		if( null != MySprout )
		{
			MySprout.text = _strData;
		}
	}
    // Active ///////////////////////////////////////////////////////////
    public void SetMenuInfomation(bool _bDefault, string _strOther = null)
    {
        MenuDefaultInfo.SetActive(_bDefault);
        MenuOtherInfo.gameObject.SetActive(!_bDefault);
        if (!string.IsNullOrEmpty(_strOther))
            MenuOtherInfo.text = _strOther;
    }
}
