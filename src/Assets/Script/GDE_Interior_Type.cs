/// <summary>
/// Interior kinds with fixed values 1 to 7, so default(GDE_Interior_Type) names none of them.
/// </summary>
public enum GDE_Interior_Type
{
    GDE_Interior_BG = 1,
    GDE_Interior_Bowl = 2,
    GDE_Interior_Farm_BG = 3,
    GDE_Interior_Farm_Pot = 4,
    GDE_Interior_Poo = 5,
    GDE_Interior_Lamp = 6,
    GDE_Interior_Fence = 7
}
