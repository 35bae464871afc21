/// <summary>
/// Buff kinds: None is 0, Food is 1, Water is 2.
/// </summary>
public enum EBuffType
{
    None = 0,
    Food,
    Water
}
