/*
 * Registers itself as the static instance in Awake. It starts an NTP fetch through NTPTime whose
 * success only sets isGetedNetTime, and a failed fetch is ignored. Both time getters return the
 * device's UTC clock.
 */
using System;
using System.Collections.Generic;
using LitJson;

using UnityEngine;
using UnityEngine.Events;

public class TimeManager : MonoBehaviour {
    public static TimeManager instance;

    Dictionary<string, ATimeEvent> allTimeEventsDic = new Dictionary<string, ATimeEvent>();
    private bool isGetedNetTime=false;

    void Awake()
    {
        instance = this;
        allTimeEventsDic = new Dictionary<string, ATimeEvent>();
    }

    void Start()
    {
        
    }

    void Update()
    {
       

    }

    public void GetNetTime()
    {
        // The fetched time itself is discarded, and only the flag records that a fetch succeeded.
        NTPTime.Instance.GetNetTime((t) => {
            isGetedNetTime = true;
        }, () =>
        {});
    }


    public DateTime GetNetTimeNow()
    {
        return DateTime.UtcNow;
    }

    public DateTime GetLocalNow() {
        return DateTime.UtcNow;
    }

    public void AddDailyEvent(ATimeEvent timeEvent) { }

    public void DeleteDailyEvent(ATimeEvent timeEvent) { }

    public void AddWeekEvent(ATimeEvent timeEvent) { }

    public void DeleteWeekEvent(string key) { }

    public void AddTimeEvent(string key, float seconds, Action act) { }

    public void DeleteTimeEvent(string key) { }
}
