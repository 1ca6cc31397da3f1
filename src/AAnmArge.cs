/*
 * Holds public fields describing an animation: start and end values or strings, a duration, a
 * number format, and playback state flags and timers.
 */
using UnityEngine;
using DG.Tweening;

#region 动画参数

public class AAnmArge
{
    //秒
    public float startValue;
    public float endValue;
    public float totalTime;
    public string startString = string.Empty;
    public string endString = string.Empty;
    public string format = "n2";

    //动画部分
    public bool isStop;
    public bool isPlaying;
    public float playedTime;
    public float lastTime;

}

#endregion
