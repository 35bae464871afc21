/// <summary>
/// Seven mouse animations, numbered 0 to 6, from Walk to Eat.
/// </summary>
public enum EMouseAnimation
{
    Mouse_Animation_Walk = 0,
    Mouse_Animation_Run,
    Mouse_Animation_Special,
    Mouse_Animation_FloorWalk,
    Mouse_Animation_Play,
    Mouse_Animation_Sleep,
    Mouse_Animation_Eat
}
