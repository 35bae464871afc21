/// <summary>
/// A menu's open and close cycle: closed, opening, open, closing, numbered 0–3.
/// </summary>
public enum MenuState
{
    CLOSE,
    OPENNING,
    OPEN,
    CLOSEING
}
