/// <summary>
/// Growth steps of a plant, from 0 (needs a seed) to 5.
/// </summary>
public enum EPlantStep
{
    Step_0_NeedSeed = 0,
    Step_1 = 1,
    Step_2 = 2,
    Step_3 = 3,
    Step_4 = 4,
    Step_5 = 5
}
