/// <summary>
/// Four compare results, numbered 0 to 3: Low, High, Equal, Error.
/// </summary>
public enum ECompareType
{
    Low = 0,
    High,
    Equal,
    Error
}
