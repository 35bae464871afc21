/// <summary>
/// Button layouts for a pop-up: one button, two, or one yes.
/// </summary>
public enum PopUpBtnType
{
    OneBtn,
    TwoBtn,
    OneYesBtn
}
