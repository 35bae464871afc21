/// <summary>
/// Shop kinds with fixed values 1 to 3; none of them is 0.
/// </summary>
public enum GDE_Shop_Type
{
    GDE_Shop_Closet = 1,
    GDE_Shop_Interior = 2,
    GDE_Shop_Etc = 3
}
