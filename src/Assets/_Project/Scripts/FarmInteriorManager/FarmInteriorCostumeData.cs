/*
 * A serializable record of an interior's type, pot and costume; dbData is left out of
 * serialization.
 */
using System;

[Serializable]
public class FarmInteriorCostumeData
{
	public GDE_Interior_Type type;

	public int pot;

	public int costume;

	[NonSerialized]
	public GDS_ClientDefine.GDS_ShopInterior dbData;
}
