/// <summary>
/// Four farm effects, numbered 0 to 3: Water, Poo, Seed, Sprout.
/// </summary>
public enum EFarmEffect
{
    Water,
    Poo,
    Seed,
    Sprout
}
