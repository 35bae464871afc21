/// <summary>
/// Holds ShopEtc, a set of shop item ids with fixed values 2 to 6.
/// </summary>
public class GDECommon
{
    public enum ShopEtc
    {
        RUMBA = 2,
        DOGGY = 3,
        SANTA = 4,
        NOADS = 5,
        NODEBUFF = 6
    }
}
