/// <summary>
/// Outcome of a purchase: Purchased is 0, Failed is 1.
/// </summary>
public enum EPurchaserResult
{
    Purchased,
    Failed
}
