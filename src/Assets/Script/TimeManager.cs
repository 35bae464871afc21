/*
 * Gives a clock that runs from the local time the app started. Awake backdates the current time by
 * the seconds since startup, and IsDone turns true once that is set. GetRealTime adds the seconds
 * since startup, which later changes to the device clock do not affect.
 */
using System;
using UnityEngine;

public class TimeManager : MonoSingleton<TimeManager>
{
    private DateTime m_StartTime;
    private bool m_bDone = false;

    public bool IsDone
    {
        get { return m_bDone; }
    }

    // 게임 시작 시각 + 시작 후 흐른 시간
    public DateTime GetRealTime
    {
        get { return m_StartTime.AddSeconds(Time.realtimeSinceStartup); }
    }

    void Awake()
    {
        m_StartTime = DateTime.Now.AddSeconds(-Time.realtimeSinceStartup);
        m_bDone = true;
    }
}
