/// <summary>
/// Seven mouse working states, numbered 0 to 6, from Walk_Slow to Special.
/// </summary>
public enum EMouseWorkingState
{
    Mouse_Working_Walk_Slow = 0,
    Mouse_Working_Walk_Normal,
    Mouse_Working_Walk_Fast,
    Mouse_Working_Walk_Fastest,
    Mouse_Working_Run,
    Mouse_Working_Run_Fast,
    Mouse_Working_Special
}
