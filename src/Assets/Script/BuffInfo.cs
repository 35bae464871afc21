/// <summary>
/// Tracks two timed buffs, food and water, each held as a BuffData with start, end, effect
/// multiplier, UI angle and total duration. PlayerBuffInfo loads the pair from LocalDataManager and
/// measures each buff against TimeManager's real time to report expiry, time left and the fraction
/// left. UpdateBuff overwrites one buff and then saves the whole pair back, so LoadBuffInfo should
/// run first or the saved buffs are replaced by defaults.
/// </summary>
[System.Serializable]
public class BuffData
{
    public System.DateTime StartTime = new System.DateTime();     // 버프 시작 시간
    public System.DateTime EndTime = new System.DateTime();       // 버프 종료 시간
    public float Multiple = 1f;  // 효과 값
    public float Angle;       // UI 회전 정도
    public int TotalSeconds;        // 총 소요시간
}

[System.Serializable]
public class BuffInfo
{
    public BuffData Food = new BuffData();
    public BuffData Water = new BuffData();
}

public class PlayerBuffInfo
{
    private BuffInfo buffInfo = new BuffInfo();

    public void LoadBuffInfo()
    {
        // 음식, 영양제 버프 정보를 로드한다.
        buffInfo = MonoSingleton<LocalDataManager>.instance.FoodBuff_Get();
    }

    public bool IsDone(EBuffType _eType)
    {
        switch (_eType)
        {
            case EBuffType.Food:
                // A buff counts as done only once its end time is strictly earlier than real time,
                // so a default EndTime (DateTime.MinValue) is always done.
                return buffInfo.Food.EndTime < MonoSingleton<TimeManager>.instance.GetRealTime;
            case EBuffType.Water:
                return buffInfo.Water.EndTime < MonoSingleton<TimeManager>.instance.GetRealTime;
            default:
                // Any other buff type is reported as done.
                return true;
        }
    }

    // 버프 정보를 얻어온다. 
    public BuffData GetBuffInfo(EBuffType _eType)
    {
        switch (_eType)
        {
            case EBuffType.Food:
                return buffInfo.Food;
            case EBuffType.Water:
                return buffInfo.Water;
            default:
                // GetRemainTime and GetRamainPercent read fields of this result directly, so they
                // expect Food or Water.
                return null;
        }
    }

    // 남은 시간을 얻어온다.
    public System.TimeSpan GetRemainTime(EBuffType _eType)
    {
        // 남은 시간 = 끝나는 시간 - 현재시간
        long ticks = GetBuffInfo(_eType).EndTime.Ticks - MonoSingleton<TimeManager>.instance.GetRealTime.Ticks;
        // Ticks go negative after expiry; e.g. ending at 10:00:30 with real time 10:00:00 gives 30
        // seconds.
        return new System.TimeSpan(ticks);
    }

    public float GetRamainPercent(EBuffType _eType)
    {
        // Remaining seconds over the stored duration: 30 seconds left of TotalSeconds 120 gives
        // 0.25, and the value falls below zero after expiry.
        return (float)GetRemainTime(_eType).TotalSeconds / GetBuffInfo(_eType).TotalSeconds;
    }

    // 버프 정보를 갱신시킨다.
    public void UpdateBuff(EBuffType _eType, System.DateTime _endTime, float _fMul, float _fAng)
    {
        // 잔여시간 = 종료시간 - 신청시간
        int remainTime = (int)_endTime.Subtract(MonoSingleton<TimeManager>.instance.GetRealTime).TotalSeconds;

        // TotalSeconds is the span from now to _endTime truncated to whole seconds, e.g. 90.7
        // seconds stores 90; other types change nothing but are still saved.
        switch(_eType)
        {
            case EBuffType.Food:
                buffInfo.Food.StartTime = MonoSingleton<TimeManager>.instance.GetRealTime;
                buffInfo.Food.EndTime = _endTime;
                buffInfo.Food.Multiple = _fMul;
                buffInfo.Food.Angle = _fAng;
                buffInfo.Food.TotalSeconds = remainTime;
                break;

            case EBuffType.Water:
                buffInfo.Water.StartTime = MonoSingleton<TimeManager>.instance.GetRealTime;
                buffInfo.Water.EndTime = _endTime;
                buffInfo.Water.Multiple = _fMul;
                buffInfo.Water.Angle = _fAng;
                buffInfo.Water.TotalSeconds = remainTime;
                break;
        }

        // 갱신된 값을 로컬에 저장한다.
        MonoSingleton<LocalDataManager>.instance.FoodBuff_Set(buffInfo);
    }
}
