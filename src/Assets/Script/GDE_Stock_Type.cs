/// <summary>
/// Stock kinds: Farm is 1, Landmark is 2; no value is 0.
/// </summary>
public enum GDE_Stock_Type
{
    GDE_Stock_Farm = 1,
    GDE_Stock_Landmark = 2
}
