/// <summary>
/// Window kinds with explicit values 0–6, from option to stock.
/// </summary>
public enum WindowType
{
    option = 0,
    shop = 1,
    grow = 2,
    interior = 3,
    arbeit = 4,
    powerplant = 5,
    stock = 6
}
