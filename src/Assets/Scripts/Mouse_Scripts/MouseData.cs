/*
 * Serializable records for save data: mice, interiors, costumes, stock and plant purchases,
 * part-time work and shop items. Fields marked NonSerialized hold runtime values such as table
 * rows and computed totals, so serializers that honour the attribute skip them.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MouseData
{
    public GDE_Mouse_Type type;
    public int iLv;
    public int iCostum;

    public MouseData()
    {
    }
}

[System.Serializable]
public class MouseInfo : MouseData
{
    /// <summary>
    /// Not saved, so it must be looked up again after loading.
    /// </summary>
    [NonSerialized]
    public GDS_ClientDefine.GDS_MouseLevel dbData;

    //쉬는 시간 주문 건의 재화 배율
    [NonSerialized]
    public int iBuffVal = 0;

    //강화 시스템
    [NonSerialized]
    public BigData cPower = new BigData();

    //각 생쥐의 벌어들인 재화(등급별로)를 다 합쳐서 합계로 계산 (저장안됨)
    [NonSerialized]
    public BigData cCurrency = new BigData();
}

[System.Serializable]
public class InteriorData
{
    public GDE_Interior_Type type;
    public int iCostum;
}

[System.Serializable]
public class MouseCostumeData
{
    public GDE_Mouse_Type type;
    public int costume;

    [NonSerialized]
    public GDS_ClientDefine.GDS_ShopCloset dbData;
}

[System.Serializable]
public class InteriorCostumeData
{
    public GDE_Interior_Type type;
    public int costume;

    [NonSerialized]
    public GDS_ClientDefine.GDS_ShopInterior dbData;
}

[System.Serializable]
public class StockBoughtData
{
    public int Id;
    /// <summary>
    /// Stays DateTime.MinValue until it is assigned.
    /// </summary>
    public DateTime timeBought = DateTime.MinValue;
}

[System.Serializable]
public class PowerPlantBoughtData
{
    public int Id;
}

[System.Serializable]
public class ArbeitData
{
    public int Id;
    public bool Doing;
    public uint Count;
    /// <summary>
    /// Stays DateTime.MinValue until it is assigned.
    /// </summary>
    public DateTime StartTime = DateTime.MinValue;
}

[System.Serializable]
public class ShopEtcData
{
    public int Id;
    private int tier;
    [NonSerialized]
    private const int Current_Tier = 1;

    /// <summary>
    /// New entries get Current_Tier, 1; the two-argument constructor keeps the tier that is passed
    /// in.
    /// </summary>
    public ShopEtcData(int _id)
    {
        this.Id = _id;
        this.tier = Current_Tier;
    }

    public ShopEtcData(int _id, int _tier)
    {
        this.Id = _id;
        this.tier = _tier;
    }

    public int Tier { get { return tier; } }

    /// <summary>
    /// For example, new ShopEtcData(5, 0).IsCurrentTier() is false, while new ShopEtcData(5) gives
    /// true.
    /// </summary>
    public bool IsCurrentTier()
    {
        return (Tier == Current_Tier);
    }
}
