public enum TabNum
{
}
