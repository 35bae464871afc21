/*
 * Loads the game tables through GameData and checks the shape the game relies on. Each mouse type
 * has a level row, closet and interior lists start at costume 0, and the stock, arbeit and power
 * station tables cover the mice. Every name found in the tables has a localized text. The last
 * test spoils a byte in table files read from the build's Resources folder and expects the
 * reader's own exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GDS_ClientDefine;
using GDS_ClientReader;
using Xunit;

// The nine GameData tables as GameData loads and groups them, and the texts the game looks up.
public class GameDataTests
{
    static GameData Data { get { return GameData.GetInstance(); } }

    static bool HasText(string _strKey)
    {
        // A key without a text comes back as itself, and that is what marks it missing here.
        return Localization.Get(_strKey) != _strKey;
    }

    [Fact]
    public void EveryMouseHasALevelRowWhosePriceAndPowerRise()
    {
        GDS_MouseLevel wheel = Data.GetMouseData(GDE_Mouse_Type.GDE_Wheel);
        // The wheel only needs a positive power and price; the mice after it are also checked
        // against each other.
        Assert.True(0 < wheel.Power && 0 < wheel.Price);

        GDS_MouseLevel before = null;
        for (GDE_Mouse_Type type = GDE_Mouse_Type.GDE_Mouse_Tui; type <= GDE_Mouse_Type.GDE_Mouse_Capybara; ++type)
        {
            GDS_MouseLevel level = Data.GetMouseData(type);
            Assert.Equal(type, level.MouseType);
            Assert.True(1 <= level.Price_Unit && 0 < level.PriceUp_Ratio);
            if (null != before)
            {
                Assert.True(before.Power < level.Power);
                // Prices are compared as Price * 1000^Price_Unit, so 5 in unit 2 (5,000,000) is
                // above 999 in unit 1 (999,000).
                Assert.True(before.Price * Math.Pow(1000, before.Price_Unit) < level.Price * Math.Pow(1000, level.Price_Unit));
            }
            before = level;
        }
        // 16 rows: the 15 mice, matching the 15 stock and arbeit rows, plus the wheel.
        Assert.Equal(16, Data.DB_MouseDataMgr.Count);
    }

    [Fact]
    public void ClosetListsCostumeZeroFirstAndEachCostumeAnimates()
    {
        for (GDE_Mouse_Type type = GDE_Mouse_Type.GDE_Wheel; type <= GDE_Mouse_Type.GDE_Mouse_Capybara; ++type)
        {
            List<GDS_ShopCloset> list = Data.DB_ShopClosetDataMgr[type];
            Assert.Equal(0, list[0].Costume);
            // Each list must hold at least three costumes outside a set. Set costumes exist for
            // the types up to Rabbit and for none after it.
            Assert.True(3 <= list.FindAll(c => 1 != c.IsSet).Count);
            Assert.Equal(type <= GDE_Mouse_Type.GDE_Mouse_Rabbit, list.Exists(c => 1 == c.IsSet));

            foreach (GDS_ShopCloset closet in list)
            {
                Assert.True(HasText(GameDefine.GetMouseName(type, closet.Costume)));
                Assert.True(HasText(GameDefine.GetMouseName(type, closet.Costume) + "_Explain"));
                // The wheel has texts but is not checked for an animation row.
                if (GDE_Mouse_Type.GDE_Wheel == type)
                    continue;

                GDS_MouseAnimation ani = Data.GetMouseAnimationData(type, closet.Costume);
                Assert.NotNull(ani);
                Assert.True(1 <= ani.AniFrame_Walk && 1 <= ani.AniFrame_Run && 1 <= ani.AniFrame_Special && 1 <= ani.AniFrame_FloorWalk);
                Assert.True(1 <= ani.AniFrame_Play && 1 <= ani.AniFrame_Sleep && 1 <= ani.AniFrame_Eat);
            }
        }
    }

    [Fact]
    public void InteriorListsCostumeZeroForEveryType()
    {
        // Every interior type starts with costume 0 and no buff, and the fence is checked no
        // further. The other types need a buffed costume outside a set, and only BG and Bowl have
        // sets.
        foreach (GDE_Interior_Type type in Enum.GetValues(typeof(GDE_Interior_Type)))
        {
            List<GDS_ShopInterior> list = Data.DB_ShopInteriorDataMgr[type];
            Assert.Equal(0, list[0].Costume);
            Assert.Equal(0, list[0].Buff);
            if (GDE_Interior_Type.GDE_Interior_Fence == type)
                continue;

            Assert.True(list.Exists(c => 0 < c.Buff && 1 != c.IsSet));
            Assert.Equal(GDE_Interior_Type.GDE_Interior_BG == type || GDE_Interior_Type.GDE_Interior_Bowl == type, list.Exists(c => 1 == c.IsSet));
            // Only costume 0 needs an _Explain text, while every costume needs its name.
            Assert.True(HasText(GameDefine.GetInteriorName(type, 0) + "_Explain"));
            list.ForEach(c => Assert.True(HasText(GameDefine.GetInteriorName(type, c.Costume))));
        }
    }

    [Fact]
    public void StocksArbeitsAndPowerPlantsCoverEveryMouse()
    {
        for (GDE_Mouse_Type type = GDE_Mouse_Type.GDE_Mouse_Tui; type <= GDE_Mouse_Type.GDE_Mouse_Capybara; ++type)
        {
            Assert.True(HasText(Data.GetStockData(type, GDE_Stock_Type.GDE_Stock_Farm).StockName));
            Assert.True(HasText(Data.GetStockData(type, GDE_Stock_Type.GDE_Stock_Landmark).StockName));

            // Arbeit rows are looked up by the mouse type's number and must point back at that
            // type.
            GDS_Arbeit arbeit = Data.GetArbeitData((int)type);
            Assert.Equal(type, arbeit.MouseType);
            Assert.True(0 < arbeit.Time && 0 < arbeit.Power);
            Assert.True(HasText(arbeit.Name));
        }
        Assert.Equal(15, Data.DB_StockDataMgr[GDE_Stock_Type.GDE_Stock_Farm].Count);
        Assert.Equal(15, Data.DB_StockDataMgr[GDE_Stock_Type.GDE_Stock_Landmark].Count);
        Assert.Equal(15, Data.DB_ArbeitMgr.DataList.Count);

        Assert.Equal(5, Data.DB_PowerStationMgr.DataList.Count);
        // Power stations are numbered 1 to 5.
        for (int i = 1; i <= 5; ++i)
        {
            Assert.True(0 < Data.GetPowerStationData(i).Buff);
            Assert.True(HasText(Data.GetPowerStationData(i).Name) && HasText(Data.GetPowerStationData(i).Name + "_Explain"));
        }
    }

    [Fact]
    public void ShopEtcIdsFitTheNamesTheCodeUsesAndCouponsPayCurrencies()
    {
        Dictionary<int, GDS_ShopEtc> etc = Data.DB_ShopEtcMgr.DataList;
        // The rows at the GDECommon.ShopEtc ids must carry these names; RUMBA and DOGGY share
        // Shop_Friend.
        Assert.Equal("Shop_SetItem", etc[1].Name);
        Assert.Equal("Shop_Facebook", etc[13].Name);
        Assert.Equal("Shop_Friend", etc[(int)GDECommon.ShopEtc.RUMBA].Name);
        Assert.Equal("Shop_Friend", etc[(int)GDECommon.ShopEtc.DOGGY].Name);
        Assert.Equal("Shop_FriendOnly", etc[(int)GDECommon.ShopEtc.SANTA].Name);
        Assert.Equal("Shop_NoAD", etc[(int)GDECommon.ShopEtc.NOADS].Name);
        Assert.Equal("Shop_NoEnemy", etc[(int)GDECommon.ShopEtc.NODEBUFF].Name);
        // The Shop_LorreRel row only has to exist, at whatever id.
        Assert.Contains(etc.Values, e => "Shop_LorreRel" == e.Name);
        foreach (GDS_ShopEtc e in etc.Values)
            Assert.True(HasText(e.Name) && HasText(e.Name + "_Explain"));

        Assert.NotEmpty(Data.DB_CuponMgr.DataList);
        foreach (GDS_Cupon cupon in Data.DB_CuponMgr.DataList.Values)
        {
            // Coupons pay only poo, seeds or sprouts, in a positive amount, and the currency
            // type's name must itself have a text.
            Assert.Contains(cupon.RewardType, new[] { GDE_Currency_Type.GDE_Currency_Poo, GDE_Currency_Type.GDE_Currency_SunSeed, GDE_Currency_Type.GDE_Currency_SunSprout });
            Assert.True(0 < cupon.Reward && HasText(cupon.RewardType.ToString()));
        }
    }

    [Fact]
    public void AWrongHeaderThrowsTheReadersExceptions()
    {
        byte[] bytes = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "GameData", "MouseLevel.bytes"));
        // Zeroing byte 0 must give the data type exception and zeroing byte 2 the version
        // exception, each thrown instead of loading.
        bytes[0] = 0;
        Assert.Throws<NotMatchedDataTypeException>(() => new GDS_MouseLevelMgr().LoadDataFromMemory(bytes));

        bytes = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "GameData", "ShopEtc.bytes"));
        bytes[2] = 0;
        Assert.Throws<NotMatchedVersionException>(() => new GDS_ShopEtcMgr().LoadDataFromMemory(bytes));
    }
}
