/// <summary>
/// What a mouse does in a zone: tree Hide, house HideAndFall, hive FearAndFall, puddle Move.
/// </summary>
public enum MouseWithBGInteractionType
{
    None = 0,
    Hide,
    HideAndFall,
    FearAndFall,
    Move
}
