/// <summary>
/// Currency kinds with fixed values 1 to 4; None is 0.
/// </summary>
public enum CurrencyDataType
{
    None = 0,
    SunSeed = 1,
    Poo = 2,
    Sprout = 3,
    Electricity = 4
}
