using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SortAction : IComparer
{
    public int index;
    public string key;
    public UnityAction action;

    public int Compare(object x, object y)
    {
        // Returns this object's index whatever x and y are.
        return index;
    }
}
