/// <summary>
/// Two base states for a mouse: Work is 0, Play is 1.
/// </summary>
public enum EMouseBaseState
{
    Mouse_State_Work = 0,
    Mouse_State_Play
}
