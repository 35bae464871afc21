/// <summary>
/// Five states, Idle through Clean, numbered 0–4 by declaration order.
/// </summary>
public enum PooState
{
    Idle,
    OnWheel,
    Stay,
    Move,
    Clean
}
