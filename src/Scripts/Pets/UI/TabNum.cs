public enum TabNum
{
    Tab_0 = 0,
    Tab_1,
    Tab_2,
    Tab_3
}
