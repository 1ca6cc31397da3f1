/*
 * Makes weighted random picks. Each weight is laid end to end as a range on a running total. A
 * uniform float is drawn between zero and the total, and the first range containing it is
 * returned. For weights 1 and 3, the ranges are [0,1] and [1,4], so a draw of 2.5 selects the
 * second entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyRandom
{
    public MyRandom()
    {

    }

    public static object GetRandomObject(Dictionary<object, float> dic)
    {
        Dictionary<object, Vector2> ranges = new Dictionary<object, Vector2>();
        float downLimit = 0;
        foreach (var item in dic)
        {
            ranges.Add(item.Key, new Vector2(downLimit, downLimit + item.Value));
            downLimit += item.Value;
        }
        // Random.Range with floats can return either end, so both range bounds are tested
        // inclusively.
        float r = UnityEngine.Random.Range(0, downLimit);
        foreach (var item in ranges)
        {
            // A draw exactly on a shared boundary goes to the earlier entry, because enumeration
            // stops at the first match.
            if (item.Value.x <= r & item.Value.y >= r)
            {
                return item.Key;
            }
        }

        //随机值越界
        return null;
    }

    //获取key
    public static int GetRandomKey(float[] values)
    {
        List<Vector2> ranges = new List<Vector2>();
        float downLimit = 0;
        for (int i = 0; i < values.Length; i++)
        {
            ranges.Add(new Vector2(downLimit, downLimit + values[i]));
            downLimit += values[i];
        }
        // With an empty array the total is 0 and no range exists, so the fallback value below is
        // returned.
        float r = UnityEngine.Random.Range(0, downLimit);
        for (int i = 0; i < ranges.Count; i++)
        {
            if (ranges[i].x <= r & ranges[i].y >= r)
            {
                return i;
            }
        }

        //随机值越界
        return 0;
    }
}
