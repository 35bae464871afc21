/*
 * Checks BigData, which keeps a number as a list of base-1000 limbs with the lowest limb first.
 * The cases cover adding with carries, subtracting with borrows or refusing, multiplying by whole
 * and fractional factors, comparing, and the short text with a unit letter. Each case builds a
 * value, applies one operation and then reads back the limb list or the string.
 */
using System.Collections.Generic;
using Xunit;

public class BigDataTests
{
    /// <summary>
    /// Builds a value straight from its limbs, lowest first, so Big(500, 999) is 999,500.
    /// </summary>
    static BigData Big(params long[] _limbs)
    {
        BigData data = new BigData();
        data.Init(new List<long>(_limbs));
        return data;
    }

    [Fact]
    public void AddCarriesIntoNewLimbs()
    {
        BigData data = new BigData();
        // 999 + 1 carries into a second limb, giving {0, 1}, that is 1000.
        data.Add(999L);
        data.Add(1L);
        Assert.Equal(new List<long> { 0, 1 }, data.GetData());

        data = Big(999, 999);
        data.Add(new List<long> { 1 });
        Assert.Equal(new List<long> { 0, 0, 1 }, data.GetData());

        data = Big(500);
        // Add(5, 2) adds 5 at limb 2, that is 5,000,000; adding 995 there makes 1000, which
        // carries into limb 3 and leaves limb 0 at 500.
        data.Add(5, 2);
        data.Add(995, 2);
        Assert.Equal(new List<long> { 500, 0, 0, 1 }, data.GetData());
    }

    [Fact]
    public void SubBorrowsAcrossLimbsAndRefusesMoreThanItHas()
    {
        // 1,000,000 - 1 borrows through both empty limbs, and the emptied top limb is dropped,
        // leaving {999, 999}.
        BigData data = Big(0, 0, 1);
        Assert.True(data.Sub(new List<long> { 1 }));
        Assert.Equal(new List<long> { 999, 999 }, data.GetData());

        data = Big(5);
        Assert.True(data.Sub(new List<long> { 5 }));
        Assert.True(data.IsZero());

        data = Big(0, 1);
        // A larger subtrahend, whether larger by limb or by length, returns false and leaves the
        // value as it was.
        Assert.False(data.Sub(new List<long> { 1, 1 }));
        Assert.False(data.Sub(new List<long> { 0, 0, 1 }));
        Assert.Equal(new List<long> { 0, 1 }, data.GetData());
    }

    [Fact]
    public void MulByIntAndFloatCarries()
    {
        BigData data = Big(500, 999);
        // 999,500 * 3 = 2,998,500: limb 0 gives 1500, which keeps 500 and carries 1 onto 2997.
        data.Mul(3);
        Assert.Equal(new List<long> { 500, 998, 2 }, data.GetData());

        data = new BigData();
        // This overload sets the value to the given limbs times the factor: 2400 * 5 = 12,000.
        data.Mul(new List<long> { 400, 2 }, 5);
        Assert.Equal(new List<long> { 0, 12 }, data.GetData());

        data = Big(500);
        data.Mul(3.0f);
        Assert.Equal(new List<long> { 500, 1 }, data.GetData());

        data = Big(0, 3);
        data.Mul(1.5f);
        Assert.Equal(new List<long> { 500, 4 }, data.GetData());

        // a factor below one drops the emptied top limb
        data = Big(0, 1);
        data.Mul(0.5f);
        Assert.Equal(new List<long> { 500 }, data.GetData());
        Assert.Equal("500A", data.GetValString());

        // carries past the float's exact range stay whole
        data = Big(999);
        data.Mul(1001001);
        Assert.Equal(new List<long> { 999, 999, 999 }, data.GetData());
        data = new BigData();
        data.Mul(new List<long> { 999 }, 1001001L);
        Assert.Equal(new List<long> { 999, 999, 999 }, data.GetData());
    }

    [Fact]
    public void CompareByLengthThenFromTheTopLimb()
    {
        BigData data = Big(0, 2);
        // A shorter value is Low whatever its limbs. Values of equal length are compared from the
        // top limb down, so {0, 2} is below {1, 2} and above {999, 1}. A negative limb gives
        // Error.
        Assert.Equal(ECompareType.Low, data.Compare(new List<long> { 0, 0, 1 }));
        Assert.Equal(ECompareType.High, data.Compare(new List<long> { 999 }));
        Assert.Equal(ECompareType.Low, data.Compare(new List<long> { 1, 2 }));
        Assert.Equal(ECompareType.High, data.Compare(new List<long> { 999, 1 }));
        Assert.Equal(ECompareType.Equal, data.Compare(new List<long> { 0, 2 }));
        Assert.Equal(ECompareType.Error, data.Compare(new List<long> { -1 }));
    }

    [Fact]
    public void ValStringShowsTopLimbTwoDecimalsAndUnit()
    {
        // Zero prints as a bare 0 and one limb prints whole with unit A. With more limbs the top
        // limb is shown with two digits from the next: {0, 50, 1} is 1.05 with C for three limbs,
        // and 52 limbs reach AZ.
        Assert.Equal("0", new BigData().GetValString());
        Assert.Equal("999A", Big(999).GetValString());
        Assert.Equal("1.05C", Big(0, 50, 1).GetValString());
        long[] limbs = new long[52];
        limbs[51] = 7;
        Assert.Equal("7.00AZ", Big(limbs).GetValString());
    }
}
