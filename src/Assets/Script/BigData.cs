/*
 * Holds a non-negative whole number too large for one integer as a list of base-1000 digits,
 * lowest first, so index 0 is units and each higher index is worth 1000 times more. The arithmetic
 * methods first write raw sums or products into the digits. They then walk upward, keeping value %
 * 1000 in place and carrying the rest into the next digit. A carry left past the top goes to
 * Returnner_Add, which appends new digits. Compare, IsZero and GetValString read the digit count
 * as magnitude, so they rely on the top digit being nonzero, which Sub and Mul(float) restore by
 * trimming.
 */
using System.Collections.Generic;
using System;

public class BigData
{
    /// <summary>
    /// Base-1000 digits, least significant first; after a carry pass each digit is 0 to 999.
    /// </summary>
    private List<long> DataList = new List<long>();


    public BigData()
    {
        DataList.Capacity = 52;
    }

    public void Clear()
    {
        DataList.Clear();
    }

    public void Init(List<long> _DataList)
    {
        // Stores the caller's list itself, not a copy, so arithmetic here changes that list and
        // the caller's later edits show up here.
        DataList = _DataList;
    }

    public List<long> GetData()
    {
        // Returns the live internal list, so changes made through it change this number.
        return DataList;
    }

    /// <summary>
    /// Adds another number in the same digit layout. Example: [500, 1] (1500) plus [600]: digit 0
    /// becomes 1100, keeps 100 and carries 1, which the loop below adds to digit 1, giving [100, 2]
    /// (2100).
    /// </summary>
    public void Add(List<long> _Add)
    {
        int additem = 0;
        for (int i = 0; i < _Add.Count; ++i)
        {
            if (additem != 0)
            {
                if (i < DataList.Count)
                    DataList[i] += additem;
                else
                    DataList.Add(additem);

                additem = 0;
            }
            if (i < DataList.Count)
                DataList[i] += _Add[i];
            else
                DataList.Add(_Add[i]);

            // ↑ 1. 내껀 아직 만원보다 적어서 리스트 카운트가 뒤질 수 있음.
            // ↑ 2. 근데 내껀 만원 넘는데 얘가 뒤질 수 있음.
            // ↑ 즉, 버퍼를 자리마다 활용해야됨.

            additem = (int)(DataList[i] * 0.001f);
            DataList[i] = DataList[i] % 1000;
        }

        // Once the added digits run out, the carry keeps rippling through this number's higher
        // digits and stops at the first digit that no longer overflows.
        if (additem != 0 && _Add.Count < DataList.Count)
        {
            for (int i = _Add.Count; i < DataList.Count; ++i)
            {
                if (additem == 0)
                    break;

                DataList[i] += additem;
                additem = (int)(DataList[i] * 0.001f);
                DataList[i] = DataList[i] % 1000;
            }
        }

        if (additem != 0)
            Returnner_Add(additem);
    }

    /// <summary>
    /// Adds _iAdd * 1000^_iUnit. Example: an empty number with Add(5, 2) becomes [0, 0, 5], worth
    /// 5000000.
    /// </summary>
    public void Add(int _iAdd, int _iUnit)
    {
        int additem = 0;

        if (DataList.Count > _iUnit)
        {
            DataList[_iUnit] += _iAdd;
            additem = (int)(DataList[_iUnit] * 0.001f);
            DataList[_iUnit] = DataList[_iUnit] % 1000;

            for (int i = _iUnit + 1; i < DataList.Count; ++i)
            {
                if (additem == 0)
                    break;

                DataList[i] += additem;
                additem = (int)(DataList[i] * 0.001f);
                DataList[i] = DataList[i] % 1000;
            }
        }
        else
        {
            // Too short a number is padded with zero digits up to _iUnit, with the amount in the
            // last one; only that digit can overflow, since nothing sits above it yet.
            for (int i = DataList.Count; i < _iUnit + 1; ++i)
            {
                if (i == _iUnit)
                {
                    DataList.Add(_iAdd);
                }
                else
                {
                    DataList.Add(0);
                }
            }

            additem = (int)(DataList[_iUnit] * 0.001f);
            DataList[_iUnit] = DataList[_iUnit] % 1000;
        }

        if (additem != 0)
            Returnner_Add(additem);
    }


    public void Add(long _iAdd)
    {
        long additem = 0;
        if (DataList.Count > 0)
        {
            DataList[0] += _iAdd;
        }
        else
        {
            DataList.Add(_iAdd);
        }
            
        // Example: Add(5000) on an empty number leaves 0 in digit 0 and a carry of 5, which
        // Returnner_Add appends, giving [0, 5].
        additem = (long)(DataList[0] * 0.001f);
        DataList[0] = DataList[0] % 1000;

        if (additem != 0 && 1 < DataList.Count)
        {
            for (int i = 1; i < DataList.Count; ++i)
            {
                if (additem == 0)
                    break;

                DataList[i] += additem;
                additem = (int)(DataList[i] * 0.001f);
                DataList[i] = DataList[i] % 1000;
            }
        }

        if (additem != 0)
            Returnner_Add(additem);
    }

    /// <summary>
    /// Adds _Add times _iMul. All raw products are summed first and only the second loop carries,
    /// with integer division, so a digit may hold far more than 999 in between; 2400 keeps 400 and
    /// carries 2.
    /// </summary>
    public void Mul(List<long> _Add, long _iMul)
    {
        for (int i = 0; i < _Add.Count; ++i)
        {
            if (i < DataList.Count)
                DataList[i] += _Add[i] * _iMul;
            else
                DataList.Add(_Add[i] * _iMul);
        }

        long additem = 0;
        for (int i = 0; i < _Add.Count; ++i)
        {
            if (additem != 0)
            {
                if (i < DataList.Count)
                    DataList[i] += additem;
                else
                    DataList.Add(additem);
                additem = 0;
            }
            additem = DataList[i] / 1000;
            DataList[i] = DataList[i] % 1000;
        }


        if (additem != 0 && _Add.Count < DataList.Count)
        {
            for (int i = _Add.Count; i < DataList.Count; ++i)
            {
                if (additem == 0)
                    break;

                DataList[i] += additem;
                additem = DataList[i] / 1000;
                DataList[i] = DataList[i] % 1000;
            }
        }

        if (additem != 0)
            Returnner_Add(additem);
    }

    /// <summary>
    /// Example: [500, 2] (2500) times 3 is raw [1500, 6], and the carry pass gives [500, 7] (7500).
    /// </summary>
    public void Mul(int _iMul)
    {
        for (int i = 0; i < DataList.Count; ++i)
        {
            DataList[i] *= _iMul;
        }

        long additem = 0;
        for (int i = 0; i < DataList.Count; ++i)
        {
            if (additem != 0)
            {
                DataList[i] += additem;
                additem = 0;
            }
            additem = DataList[i] / 1000;
            DataList[i] = DataList[i] % 1000;
        }

        if (additem != 0)
            Returnner_Add(additem);
    }


    /// <summary>
    /// Scales by a fractional factor. With more than refSpace digits only the top four are
    /// multiplied and lower digits keep their value. Each scaled digit keeps its whole part and
    /// passes its fraction, times 1000, to the digit below; digit 0 drops its fraction.
    /// </summary>
    public void Mul(float _fMul)
    {
        float cur = 0f;
        long additem = 0;
        int refSpace = 4;

        // 일단 가능성 있는상황은 무조건 4개 30.00A 
        if (refSpace < DataList.Count)
        {
            //1. A단위만 체크. ex) 0.15f
            for (int i = DataList.Count - refSpace; i < DataList.Count; ++i)
            {
                // Example: [0, 1] (1000) times 0.5: digit 1 becomes 0 with fraction 0.5, so 500
                // goes to digit 0, and the final trim leaves [500].
                cur = DataList[i] * _fMul;
                DataList[i] = (long)cur;
                cur -= DataList[i];
                if(i != 0)
                {
                    cur = cur * 1000f;
                    DataList[i - 1] += (long)cur;
                    cur = 0;
                }
            }

            // 2. 1바퀴 돌았으니 추가 이동이 있다면 해결보자.
            for (int i = DataList.Count - refSpace; i < DataList.Count; ++i)
            {
                if (additem != 0)
                {
                    DataList[i] += additem;
                    additem = 0;
                }
                additem = (long)(DataList[i] * 0.001f);
                DataList[i] = DataList[i] % 1000;
            }
        }
        else
        {
            //1. A단위만 체크. ex) 0.15f
            for (int i = 0; i < DataList.Count; ++i)
            {
                cur = DataList[i] * _fMul;
                DataList[i] = (long)cur;
                cur -= DataList[i];
                if (i != 0)
                {
                    cur = cur * 1000f;
                    DataList[i - 1] += (long)cur;
                    cur = 0;
                }
            }

            // 2. 1바퀴 돌았으니 추가 이동이 있다면 해결보자.
            for (int i = 0; i < DataList.Count; ++i)
            {
                if (additem != 0)
                {
                    DataList[i] += additem;
                    additem = 0;
                }
                additem = (long)(DataList[i] * 0.001f);
                DataList[i] = DataList[i] % 1000;
            }
        }

        // The lowest scaled digit passed its fraction to the digit just below it, which the
        // earlier carry pass skipped; this pass starts one digit lower, clamped to 0, to carry
        // that digit too.
        int index = DataList.Count - refSpace - 1;
        if (index < 0)
            index = 0;

        if (additem != 0)
            Returnner_Add(additem);
        additem = 0;

        for (int i = index; i < DataList.Count; ++i)
        {
            if (additem != 0)
            {
                DataList[i] += additem;
                additem = 0;
            }
            additem = (long)(DataList[i] * 0.001f);
            DataList[i] = DataList[i] % 1000;
        }

        if (additem != 0)
            Returnner_Add(additem);

        // Drops top digits that are zero or below, so the count matches the magnitude again; a
        // zero result becomes an empty list.
        while (0 < DataList.Count && DataList[DataList.Count - 1] <= 0)
        {
            DataList.RemoveAt(DataList.Count - 1);
        }
    }

    /// <summary>
    /// Splits an overflow carry into base-1000 digits appended lowest first; 2500 appends 500, then
    /// 2.
    /// </summary>
    private void Returnner_Add(long _iAdd)
    {
        long additem = _iAdd / 1000;
        DataList.Add(_iAdd % 1000);

        if (additem != 0)
            Returnner_Add(additem);
    }

    /// <summary>
    /// Returns false and changes nothing when _Sub is larger. The size checks use digit counts, so
    /// both lists must be free of zero top digits.
    /// </summary>
    public bool Sub(List<long> _Sub)
    {
        // 리스트 갯수가 작은데 빼는경우.
        if (DataList.Count < _Sub.Count)
            return false;

        // 리스트 젤 큰수가 작은데 빼는 경우.
        if (DataList.Count == _Sub.Count && ECompareType.Low == Compare(_Sub))
            return false;

        int iSub = 0;
        for (int i = 0; i < DataList.Count; ++i)
        {
            long sub = (i < _Sub.Count) ? _Sub[i] : 0;
            // A borrow takes 1 from the next digit and adds 1000 here; a digit already driven
            // negative borrows in turn. Example: [0, 0, 1] minus [1] gives [999, 999, 0], trimmed
            // below to [999, 999].
            if (DataList[i] < sub)
            {
                DataList[i + 1] -= 1;
                iSub = 1000;
            }

            DataList[i] = DataList[i] + iSub - sub;
            iSub = 0;
        }

        while (0 < DataList.Count && DataList[DataList.Count - 1] <= 0)
        {
            DataList.RemoveAt(DataList.Count - 1);
        }

        return true;
    }

    /// <summary>
    /// _Compare must hold at least one digit, since its top index is read first. A longer list
    /// ranks higher before any digit is read; equal lengths compare from the top digit down.
    /// </summary>
    public ECompareType Compare(List<long> _Compare)
    {
        if (_Compare[_Compare.Count - 1] < 0)
            return ECompareType.Error;

        if (DataList.Count < _Compare.Count)
            return ECompareType.Low;

        if (DataList.Count > _Compare.Count)
            return ECompareType.High;

        for (int i = _Compare.Count - 1; i >= 0; --i)
        {
            if (DataList[i] < _Compare[i])
                return ECompareType.Low;
            if (DataList[i] > _Compare[i])
                return ECompareType.High;
        }

        return ECompareType.Equal;
    }

    /// <summary>
    /// Shows the top digit, two decimals from the next digit divided by ten and truncated, and the
    /// EBigDataType name whose value is the top index. Example: [250, 12] gives 12.25 plus the name
    /// for value 1; a next digit of 50 shows as .05.
    /// </summary>
    public string GetValString()
    {
        if (DataList.Count > 1)
        {
            return string.Format("{0}.{1:d2}{2}", DataList[DataList.Count - 1], (int)(DataList[DataList.Count - 2] * 0.1f), ((EBigDataType)(DataList.Count - 1)).ToString());
        }
        else if (DataList.Count > 0)
        {
            return string.Format("{0}{1}", DataList[0], EBigDataType.A.ToString());
        }
        return "0";
    }

    /// <summary>
    /// Zero is the empty list, which Clear, an equal Sub and the trim in Mul(float) produce.
    /// </summary>
    public bool IsZero()
    {
        if (DataList.Count == 0)
            return true;

        return false;
    }
}
