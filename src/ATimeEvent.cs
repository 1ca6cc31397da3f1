/*
 * Holds the settings and callback of one timed event. Each of its three counters is created with a
 * name made from a fixed prefix plus key, so events with the same key get counters with the same
 * names.
 */
using UnityEngine;


public class ATimeEvent
{
    public string key;

    public bool isLocalTime=false;
    public SLong lastTriggerTime;
    public SInt triggeredTimes;
    public SInt curTriggerIndex;


    public float triggerDeltaTime;
    public int dayMaxTriggerTimes;
    public bool dayRefreshTime;
    public bool hourRefreshTime;

    public System.Action act;

    public ATimeEvent(string key)
    {
        this.key = key;
        lastTriggerTime = new SLong("ATimeEvent_LastTriggerTime_"+key);
        triggeredTimes = new SInt("ATimeEvent_TriggeredTimes_" + key);
        curTriggerIndex = new SInt("ATimeEvent_CurTriggerIndex_" + key);
    }
}
