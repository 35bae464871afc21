/// <summary>
/// Declares no members, so it has no named values.
/// </summary>
public enum TabNum
{
}
