/// <summary>
/// Sixteen ids with fixed values: GDE_Wheel is 0 and the fifteen mouse kinds are 1 to 15, so
/// default(GDE_Mouse_Type) is GDE_Wheel.
/// </summary>
public enum GDE_Mouse_Type
{
    GDE_Wheel = 0,
    GDE_Mouse_Tui = 1,
    GDE_Mouse_Rui = 2,
    GDE_Mouse_Squirrel = 3,
    GDE_Mouse_GoldenHamster = 4,
    GDE_Mouse_GuineaPig = 5,
    GDE_Mouse_Mice = 6,
    GDE_Mouse_DwarfHamster = 7,
    GDE_Mouse_Roboroboski = 8,
    GDE_Mouse_Hedgehog = 9,
    GDE_Mouse_Gerbil = 10,
    GDE_Mouse_FlyingSquirrel = 11,
    GDE_Mouse_Rabbit = 12,
    GDE_Mouse_Rat = 13,
    GDE_Mouse_Chinchilla = 14,
    GDE_Mouse_Capybara = 15
}
