/// <summary>
/// In the zones PlaygroundLife builds, Cercle uses D, and Square uses X and Y.
/// </summary>
public enum CollisionType
{
    Cercle,
    Square
}
