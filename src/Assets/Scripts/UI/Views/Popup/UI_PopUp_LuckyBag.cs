/*
 * Rolls a random currency reward when opened, shows it, and grants it when the No button closes
 * the popup, while Yes closes with nothing. If an ad is ready, an extra button requests one, and a
 * rewarded view doubles the pending amount before it is collected. curType and curCount hold the
 * roll between InitDetail and Reward, and rewardData holds the electricity amount in its
 * big-number form.
 */
using UnityEngine;

public class UI_PopUp_LuckyBag : PopUp
{
    [SerializeField]
    private UISprite imgCurrency;
    [SerializeField]
    private PopUp_Btn Btn_AD;

    private int curCount = 0;
    private bool playAD = false;
    GDE_Currency_Type curType = GDE_Currency_Type.GDE_Currency_Electricity;
    /// <summary>
    /// Used only for the electricity reward, which is converted from a count into a charging value.
    /// </summary>
    private BigData rewardData = new BigData();

    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.LuckyBag;
        base.InitDetail();

        if (MonoSingleton<GameManager>.instance.IsPreparedAD())
        {
            Btn_AD.gameObject.SetActive(true);
            Btn_AD.btnEvent = OnEvent_PlayAD;
            Btn_AD.SetString(string.Format(Localization.Get("AD_Button"), 2));
        }
        else
        {
            Btn_AD.gameObject.SetActive(false);
        }

        // Random.Range(0, 100) gives 0..99, so the odds are 10% SunSeed (1-10), 10% Sprout (1-5),
        // 35% Poo (10-35) and 45% Electricity; the upper int bound is exclusive in each draw.
        var rand = Random.Range(0, 100);
        if (rand < 10)
        {
            curType = GDE_Currency_Type.GDE_Currency_SunSeed;
            curCount = Random.Range(1, 11);
            txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), curCount);
        }
        else if (rand < 20)
        {
            curType = GDE_Currency_Type.GDE_Currency_SunSprout;
            curCount = Random.Range(1, 6);
            txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), curCount);
        }
        else if (rand < 55)
        {
            curType = GDE_Currency_Type.GDE_Currency_Poo;
            curCount = Random.Range(10, 36);
            txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), curCount);
        }
        else
        {
            curType = GDE_Currency_Type.GDE_Currency_Electricity;
            curCount = Random.Range(1, 6);
            // Cleared first so a reused popup does not add to an earlier roll; the 1-5 count is
            // scaled by 60 before conversion, so 3 becomes 180.
            rewardData.Clear();
            rewardData.Add(GameData.GetInstance().ChargingValue_LuckyBag(curCount * 60));
            txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), rewardData.GetValString());
        }

        var imgName = GameDefine.GetCurrencyImg(curType);
        if (null != imgCurrency)
        {
            imgCurrency.spriteName = imgName;
            imgCurrency.MakePixelPerfect();
        }
    }

    protected override void OnEvent_Yes() // 확  인
    {
        base.OnEvent_Yes();
        End();
    }

    public override void OnEvent_No() // 보상받고 닫기
    {
        base.OnEvent_No();
        Reward();
        End();
    }

    void Reward()
    {
        switch (curType)
        {
            case GDE_Currency_Type.GDE_Currency_Poo:
                GameData.GetInstance().AddData(CurrencyDataType.Poo, curCount);
                break;
            case GDE_Currency_Type.GDE_Currency_SunSeed:
                GameData.GetInstance().AddData(CurrencyDataType.SunSeed, curCount);
                break;
            case GDE_Currency_Type.GDE_Currency_SunSprout:
                GameData.GetInstance().AddData(CurrencyDataType.Sprout, curCount);
                break;
            case GDE_Currency_Type.GDE_Currency_Electricity:
                // Electricity is granted from rewardData rather than curCount, so it includes any
                // ad doubling.
                GameData.GetInstance().MoneySellStock(rewardData.GetData());
                break;
        }
    }

    public void OnEvent_PlayAD()
    {
        if (!MonoSingleton<GameManager>.instance.IsPreparedAD())
            return;

        MonoSingleton<GameManager>.instance.RequestAD(ADResult);
        // Hidden while the ad runs; ADResult shows it again only when no reward was earned, so
        // doubling happens at most once per open.
        Btn_AD.gameObject.SetActive(false);
    }

    public void ADResult(bool _bReward)
    {
        if (_bReward)
            SetADReward();
        else
            Btn_AD.gameObject.SetActive(true);
    }

    void SetADReward()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);

        if (curType != GDE_Currency_Type.GDE_Currency_Electricity)
        {
            // Doubles the pending amount, so 12 Poo becomes 24; nothing is granted until No.
            curCount *= 2;
            txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), curCount);
        }
        else
        {
            rewardData.Mul(2);
            txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), rewardData.GetValString());
        }
    }
}
