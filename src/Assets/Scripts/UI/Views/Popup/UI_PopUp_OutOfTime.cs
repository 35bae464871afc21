/*
 * Shows a reward amount set through SetReward, lets one rewarded ad multiply it by five, and on
 * the reward-and-close path hands the amount held in rewardData to GameData.MoneySellStock; the
 * other close path pays nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PopUp_OutOfTime : PopUp
{
    [SerializeField]
    private UILabel txt_reward;  // 보상 재화
    [SerializeField]
    private PopUp_Btn Btn_AD;  // AD 버튼

    private BigData rewardData = new BigData();

    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.OutfoGame;
        base.InitDetail();

        // The ad button is set up only when a parameter was passed and an ad is ready; _params[0]
        // above zero shows it, and its label is formatted with 5 to match the multiplier in
        // ADResult.
        if (0 < _params.Length)
        {
            if (MonoSingleton<GameManager>.instance.IsPreparedAD())
            {
                Btn_AD.gameObject.SetActive(0 < _params[0] ? true : false);
                Btn_AD.btnEvent = OnEvent_PlayAD;
                Btn_AD.SetString(string.Format(Localization.Get("AD_Button"), 5));
            }
        }
    }

    public void SetReward(List<long> data)
    {
        rewardData.Clear();
        rewardData.Add(data);
        txt_reward.text = rewardData.GetValString();
    }

    protected override void OnEvent_Yes() // 닫기
    {
        base.OnEvent_Yes();
        End();
    }

    public override void OnEvent_No() // 보상받고 닫기
    {
        base.OnEvent_No();
        GameData.GetInstance().MoneySellStock(rewardData.GetData());
        End();
    }

    public void OnEvent_PlayAD()
    {
        if (!MonoSingleton<GameManager>.instance.IsPreparedAD())
            return;

        MonoSingleton<GameManager>.instance.RequestAD(ADResult);
        // Hidden while the ad plays so it can't be requested twice; ADResult shows it again only
        // when no reward was granted.
        Btn_AD.gameObject.SetActive(false);
    }

    public void ADResult(bool _bReward)
    {
        if (_bReward)
        {
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);
            // The multiplied amount stays in rewardData, so OnEvent_No later pays the multiplied
            // value.
            rewardData.Mul(5);
            txt_reward.text = rewardData.GetValString();
            txt_reward.color = Color.yellow;
        }
        else
        {
            Btn_AD.gameObject.SetActive(true);
        }
    }
}
