/*
 * A serializable record of a plant's pot, growth step, costumes, counters and times; the two buff
 * fields are not serialized and come back as zero on load.
 */
using System;

[Serializable]
public class PlantData
{
	public bool HasPot;

	public EPlantStep Step;

	public int Costume_Pot;

	public int Costume_BG;

	[NonSerialized]
	public int BG_Buff;

	[NonSerialized]
	public int Pot_Buff;

	public int PooCount;

	public int WaterCount;

	public int HarvestCount;

	public int HarvestHistory;

	public DateTime StartTime = default(DateTime);

	public DateTime StepUpTime = default(DateTime);
}
