/*
 * Converts times to whole seconds elapsed since a fixed reference date and formats second counts
 * as hours, minutes and seconds. It is reached through a lazily created shared instance. Both
 * interval overloads subtract values that were produced by GetTimeInt.
 */
using UnityEngine;
using System;

public class MTime
{
    private static MTime _instance;

    public MTime()
	{

	}

    public static MTime Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MTime();
                _instance.Init();
            }
            return _instance;
        }
    }

    private void Init()
    {

    }

    //获得现在和某个时间的间隔时间
    public int GetNowToLastTime(DateTime time, DateTime lastCollectTime)
    {
        return GetTimeInt(time) - GetTimeInt(lastCollectTime);
    }

    //获得现在和某个时间的间隔时间
    public long GetNowToLastTime(DateTime time, long lastCollectTime)
    {
        return GetTimeInt(time) - lastCollectTime;
    }

    //获得某个时间int值
    public int GetTimeInt(DateTime time)
    {
        // The reference date has an unspecified kind, so ToLocalTime treats it as UTC and converts
        // it to local clock time before the subtraction.
        DateTime startDateTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(2017, 1, 1));
        // The cast truncates fractional seconds.
        return (int)(time - startDateTime).TotalSeconds;
    }

    //将int转变为时间
    public string IntToTime(int timeInt)
    {
        // For example, 3725 gives 3725/3600 = 1, 125/60 = 2, 125%60 = 5, so the result is "1:2:5",
        // with no zero padding.
        return timeInt / 3600 + ":" + timeInt % 3600 / 60 + ":" + timeInt % 3600 % 60;
    }
}
