/*
 * Asks the player to rate the app; Yes opens the store page in the browser and closes, and No just
 * closes.
 */
using UnityEngine;

public class UI_PopUp_RequestAssessment : PopUp
{
    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.RequestAssessment;
        base.InitDetail();
    }

    protected override void OnEvent_Yes() // 평점주기로 이동
    {
        base.OnEvent_Yes();
        Application.OpenURL("http://store.studio.example/app");
        End();
    }

    public override void OnEvent_No() // 닫기
    {
        base.OnEvent_No();
        End();
    }
}
