/*
 * Shows the daily seed reward, which defaults to 15 unless the first parameter gives another
 * amount; only the No button adds it to SunSeed, and Yes closes without granting anything.
 */
using UnityEngine;

public class UI_PopUp_DailyReward : PopUp
{
    private int reward = 15;
    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.Daily;
        base.InitDetail();

        if (_params.Length != 0)
        {
            reward = _params[0];
        }
        txtContents.text = reward.ToString();
        // Cleared on open, not on collect.
        MonoSingleton<LocalDataManager>.instance.DailyReward_Set(false);
    }

    protected override void OnEvent_Yes()
    {
        base.OnEvent_Yes();
        End();
    }

    public override void OnEvent_No() // 닫기
    {
        base.OnEvent_No();
        GameData.GetInstance().AddData(CurrencyDataType.SunSeed, reward);
        End();
    }
}
