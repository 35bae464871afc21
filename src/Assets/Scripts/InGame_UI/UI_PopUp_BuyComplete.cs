/*
 * Purchase result popup: it shows a sprite chosen by name and plays the two gacha sounds when it
 * opens. After either button runs the stored callbacks, it closes through End.
 */
using UnityEngine;

public class UI_PopUp_BuyComplete : PopUp
{
    [SerializeField] private UISprite imgMain;

    public void SetImg(string _imgName)
    {
        imgMain.spriteName = _imgName;
    }

    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.BuyComplete;
        base.InitDetail();

        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_end);
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_new);
    }

    protected override void OnEvent_Yes()
    {
        base.OnEvent_Yes();
        End();
    }

    public override void OnEvent_No()
    {
        base.OnEvent_No();
        End();
    }
}
