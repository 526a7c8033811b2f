using System;
using UnityEngine;

/// <summary>The daily bonus window: one DayItem a day in a row; the days taken are kept in PlayerPrefs.</summary>
public class DailyBonusCtrl : GameWindowInterface
{
    public DayItem[] days;

    static string Today { get { return DateTime.Today.ToString("yyyy-MM-dd"); } }

    void Start()
    {
        FreashInfo();
    }

    /// <summary>Records today's coins as taken.</summary>
    public void CanWatchAD()
    {
        PlayerPrefs.SetInt("DailyBonusDays", PlayerPrefs.GetInt("DailyBonusDays", 0) + 1);
        PlayerPrefs.SetString("DailyBonusDate", Today);
    }

    /// <summary>Days taken show as taken, today's (when not yet taken) is lit, the rest wait.</summary>
    public void FreashInfo()
    {
        int taken = PlayerPrefs.GetInt("DailyBonusDays", 0);
        for (int i = 0; i < days.Length; i++)
        {
            if (i < taken)
            {
                days[i].NotADHas();
                continue;
            }
            days[i].NotHas();
            if (i == taken && PlayerPrefs.GetString("DailyBonusDate") != Today)
            {
                days[i].ShowAnimate();
            }
        }
    }
}
