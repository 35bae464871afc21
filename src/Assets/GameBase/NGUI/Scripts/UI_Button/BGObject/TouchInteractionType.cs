/// <summary>
/// Two touch interaction values: None, numbered 0, and Only.
/// </summary>
public enum TouchInteractionType
{
    None = 0,
    Only
}
