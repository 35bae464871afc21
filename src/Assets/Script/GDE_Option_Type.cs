/// <summary>
/// Three option slots with fixed values 0 to 2: BGM, Effect, Camera.
/// </summary>
public enum GDE_Option_Type
{
    Option_BGM = 0,
    Option_Effect = 1,
    Option_Camera = 2
}
