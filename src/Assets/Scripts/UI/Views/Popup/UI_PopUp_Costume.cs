/*
 * Shows a newly obtained mouse costume and lets the player either apply it or sell it for seeds.
 * InitDetail reads four ints: whether to skip the box-opening animation, the button mode, the
 * mouse type and the costume id, and the last two drive the sprite preview, title and explanation.
 * When the animation plays, OnEventFinishAniEnd later swaps it for the box view. The No button
 * applies or sells depending on isSell, while Yes closes only after a rewarded ad.
 */
using UnityEngine;

public class UI_PopUp_Costume : PopUp
{
    public GameObject GachaAniObj;
    public GameObject BoxObj;
    [SerializeField]
    private UI_SpriteAni MouseModel;
    /// <summary>
    /// Set by the button mode in InitDetail; decides whether No sells or applies the costume, and
    /// whether the reveal plays the new-item sound.
    /// </summary>
    private bool isSell = false;

    GDE_Mouse_Type mouseType = GDE_Mouse_Type.GDE_Wheel;
    private int costumeId;

    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.Costume;
        base.InitDetail();

        // A value of 0 reveals the box at once with both sounds, and any other value plays the
        // animation first; _params must hold at least four values.
        if (_params[0] == 0)
        {
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_end);
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_new);

            BoxObj.SetActive(true);
            GachaAniObj.SetActive(false);
        }
        else
        {
            BoxObj.SetActive(false);
            GachaAniObj.SetActive(true);
        }

        // Mode 1 shifts the button 190 units left, while the other modes center it; values outside
        // -1..2 leave the label, position and isSell unchanged.
        switch (_params[1])
        {
            case -1:
                btnNo.SetLocalizeString("Check");
                btnNo.transform.localPosition = Vector3.zero;
                isSell = false;
                break;
            case 0:
                btnNo.SetLocalizeString("Use");
                btnNo.transform.localPosition = Vector3.zero;
                isSell = false;
                break;
            case 1:
                btnNo.SetLocalizeString("Sale");
                btnNo.transform.localPosition = new Vector3(-190f, 0f, 0f);
                isSell = true;
                break;
            case 2:
                btnNo.SetLocalizeString("Sale");
                btnNo.transform.localPosition = Vector3.zero;
                isSell = true;
                break;
        }

        mouseType = (GDE_Mouse_Type)_params[2];
        costumeId = _params[3];

        MouseModel.Initialize(mouseType, costumeId, 1.5f);
        MouseModel.ChangeAniSprite(EMouseAnimation.Mouse_Animation_FloorWalk, 0.2f);

        txtTitle.text = Localization.Get(GameDefine.GetMouseName(mouseType, costumeId));
        txtContents.text = Localization.Get(string.Format("{0}_Explain", GameDefine.GetMouseName(mouseType, costumeId)));
    }

    public void OnEventFinishAniEnd()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_end);
        if (!isSell)
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_new);

        BoxObj.SetActive(true);
        GachaAniObj.SetActive(false);
    }

    protected override void OnEvent_Yes()
    {
        MonoSingleton<GameManager>.instance.RequestAD(ADResult);
    }

    public void ADResult(bool _bReward)
    {
        // A skipped or failed ad leaves the popup open.
        if (_bReward)
        {
            base.OnEvent_Yes();
            End();
        }
    }

    public override void OnEvent_No()
    {
        base.OnEvent_No();
        if (isSell)
        {
            // Int Random.Range excludes the upper bound, so the sale yields 30 to 100 seeds.
            var IncreaseSeeds = Random.Range(30, 101);
            MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.OneBtn, Localization.Get("Sale_Chstume"),
                                                           string.Format(Localization.Get("Sale_Chstume_explain"), IncreaseSeeds), null, CurrencyDataType.None, 0, 0);

            GameData.GetInstance().AddData(CurrencyDataType.SunSeed, IncreaseSeeds);
        }
        else
        {
            MonoSingleton<MouseManager>.instance.TryChangeCostume(mouseType, costumeId);
            Mouse mouse = MonoSingleton<MouseManager>.instance.GetMouseObj(mouseType);
            if (null != mouse)
                mouse.Jump(EBuffType.None);
        }
        End();
    }
}
