/// <summary>
/// Seven currency ids with fixed values 0 to 6; Electricity is 0.
/// </summary>
public enum GDE_Currency_Type
{
    GDE_Currency_Electricity = 0,
    GDE_Currency_Money = 1,
    GDE_Currency_Poo = 2,
    GDE_Currency_SunSeed = 3,
    GDE_Currency_SunSprout = 4,
    GDE_Currency_AD = 5,
    GDE_Currency_Goods = 6
}
