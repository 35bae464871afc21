/*
 * Plain confirmation popup with no payload: both buttons run the base handler and then close it.
 */
using UnityEngine;

public class UI_PopUp_Harvest : PopUp
{
    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.Harvest;
        base.InitDetail();
    }

    protected override void OnEvent_Yes() // 수 확
    {
        base.OnEvent_Yes();
        End();
    }

    public override void OnEvent_No() // 닫기
    {
        base.OnEvent_No();
        End();
    }
}
