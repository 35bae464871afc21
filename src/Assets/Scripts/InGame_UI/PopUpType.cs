/// <summary>
/// Kinds of pop-up, twelve in all, numbered from 0 by declaration order.
/// </summary>
public enum PopUpType
{
    Box,
    BuyComplete,
    Camera,
    Costume,
    Daily,
    Harvest,
    LuckyBag,
    Option,
    OutfoGame,
    RequestAssessment,
    Roulette,
    SetItem
}
