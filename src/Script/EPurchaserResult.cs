public enum EPurchaserResult
{
    None = 0,
    Purchased,
    Failed
}
