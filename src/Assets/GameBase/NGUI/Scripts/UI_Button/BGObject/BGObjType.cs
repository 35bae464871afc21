/// <summary>
/// SetActiveTrue is the type PlaygroundLife.Zone gives every zone; None is 0.
/// </summary>
public enum BGObjType
{
    None = 0,
    SetActiveTrue
}
