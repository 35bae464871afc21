/// <summary>
/// Five object states, numbered 0 to 4: None, Start, Do, End, Destroy.
/// </summary>
public enum EObjectState
{
    None = 0,
    Start,
    Do,
    End,
    Destroy
}
