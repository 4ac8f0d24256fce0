/*
 * Formats a duration in seconds as MM:SS, folding hours into the minutes field.
 */
using Qarth;
using UnityEngine;
using SydaTia.Game;
using System;

public class TimeSystem
{
    private GameObject m_obj;
    private float m_currentime;
    private bool m_check;

    /// <summary>
    /// Example: 3725 seconds is 1h 2m 5s, so minutes become 62 and the result is "62:05"; 45 gives
    /// "00:45". The branch conditions do not overlap, so only one of them sets str.
    /// </summary>
    public string Time(int duration)
    {
        TimeSpan span = new TimeSpan(0, 0, duration);
        string str = "";
        if ((int)span.TotalHours > 0)
        {
            str = (((int)span.TotalHours * 60 + span.Minutes).ToString("00") + ":" + span.Seconds.ToString("00"));
        }
        if ((int)span.TotalHours == 0 && span.Minutes > 0)
        {
            str = (span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00"));
        }
        if ((int)span.TotalHours == 0 && span.Minutes == 0)
        {
            str = "00:" + span.Seconds.ToString("00");
        }
        return str;
    }

}
