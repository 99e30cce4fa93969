/*
 * Exposes the machine's local time zone, the current local and UTC time, the UTC offset and this
 * year's daylight-saving period as properties, and logs all of them once on awake. None of these
 * values are stored: each property recomputes from DateTime.Now on every read, so two reads in one
 * call can see slightly different instants.
 */
using UnityEngine;
using System;
using System.Globalization;

public class TimeInfoUtil : AutoSingleton<TimeInfoUtil>
{   
    protected override void OnAwake()
    {
        base.OnAwake();
        Debug.Log("*TimeInfoUtil*");
        // dataFmt left-aligns the label in 30 characters so the logged values line up in one
        // column.
        Debug.Log(string.Format(dataFmt, "Standard time name:", localZone.StandardName));
        Debug.Log(string.Format(dataFmt, "Daylight saving time name:", localZone.DaylightName));
        // Uses its own format instead of timeFmt only to add a leading newline before the line.
        Debug.Log(string.Format("\n{0,-30}{1:yyyy-MM-dd HH:mm}", "Current date and time:", currentDate));
        Debug.Log(string.Format(dataFmt, "Daylight saving time?", localZone.IsDaylightSavingTime(currentDate)));
        Debug.Log(string.Format(timeFmt, "Coordinated Universal Time:", currentUTC));
        Debug.Log(string.Format(dataFmt, "UTC offset:", currentOffset));
        Debug.Log("UTC offset string : " + currentOffsetString);
        Debug.Log(string.Format("\nDaylight saving time for year {0}:", currentDate.Year));
        // Delta is the clock shift applied during daylight time, for example one hour where
        // daylight saving adds an hour.
        Debug.Log(string.Format("{0:yyyy-MM-dd HH:mm} to {1:yyyy-MM-dd HH:mm}, delta: {2}",
                        daylight.Start, daylight.End, daylight.Delta));
    }

    // Useful formatting strings.
    const string dataFmt = "{0,-30}{1}";
    const string timeFmt = "{0,-30}{1:yyyy-MM-dd HH:mm}";

    // The local time zone.
    public System.TimeZone localZone
    {
        get { return TimeZone.CurrentTimeZone; }
    }
    // The current date/time.
    public DateTime currentDate
    {
        get { return System.DateTime.Now; }
    }
    // Universal time.
    public DateTime currentUTC
    {
        // Converts the freshly read local time to UTC using this zone's rules.
        get { return localZone.ToUniversalTime(currentDate); }
    }
    // Offset from Universal Time.
    public TimeSpan currentOffset
    {
        get { return localZone.GetUtcOffset(currentDate); }
    }

    // 시차차이 를 알 수 있음
    public string currentOffsetString
    {
        // Uses the Hours and Minutes parts with no plus sign, so a +9:00 offset gives "09:00" and -3:30 gives "-03:30".
        get { return string.Format("{0:00}:{1:00}", currentOffset.Hours, Math.Abs(currentOffset.Minutes)); }
    }
    // DST details.
    public DaylightTime daylight
    {
        get { return localZone.GetDaylightChanges(currentDate.Year); }
    }

}
