/*
 * Pairs an index and key with a UnityAction. Compare sorts by ascending index, and non-SortAction
 * arguments make its casts throw.
 */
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
        // Orders actions by their index.
        return ((SortAction)x).index.CompareTo(((SortAction)y).index);
    }
}
