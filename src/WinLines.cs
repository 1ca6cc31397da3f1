/*
 * Holds the slot's win lines as a list of OneLine objects, reachable through a static instance set
 * in Awake. Start fills allWinLines from the fixed table built in LoadLineData, passing
 * winLineNum's integer value as the requested count.
 */
using UnityEngine;
using System.Collections.Generic;

using LitJson;       //使用litjson

public class WinLines : MonoBehaviour {
    /// <summary>
    /// Awake runs before Start, so other scripts' Start methods can read this once the object is
    /// active.
    /// </summary>
    public static WinLines instance;
    public List<OneLine> allWinLines = new List<OneLine>();
    void Awake() {
        instance = this;
    }
	// Use this for initialization
	void Start () {
        InitWinLines();
	}

    public WinLineNum winLineNum = WinLineNum.Line_1;
    /// <summary>
    /// Each member's value equals the number in its name, and InitWinLines passes that value on
    /// through the cast.
    /// </summary>
    public enum WinLineNum
    {
        Line_1 = 1,
        Line_9 = 9,
        Line_15 = 15,
        Line_20 = 20,
        Line_27 = 27,
        Line_30 = 30,
        Line_42 = 42
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitWinLines()
    {
        // Clearing first makes a second call replace the lines instead of appending another copy.
        allWinLines.Clear();
        allWinLines.AddRange(LoadLineData((int)winLineNum));
    }

    List<OneLine> LoadLineData(int lineNum)
    {
        List<OneLine> oneLinesTemp = new List<OneLine>()
        {
            new OneLine(new int[] { 1, 1, 1, 1, 1, 1, 1, 1 }),
            new OneLine(new int[] { 2, 2, 2, 2, 2, 2, 2, 2 }),
            new OneLine(new int[] { 3, 3, 3, 3, 3, 3, 3, 3 }),
            new OneLine(new int[] { 4, 1, 2, 3, 2, 1, 2, 3 }),
            new OneLine(new int[] { 5, 2, 3, 1, 3, 2, 3, 1 }),
            new OneLine(new int[] { 6, 3, 1, 2, 1, 3, 1, 2 }),
            new OneLine(new int[] { 7, 1, 1, 2, 2, 2, 2, 2 }),
            new OneLine(new int[] { 8, 1, 1, 3, 3, 3, 3, 3 }),
            new OneLine(new int[] { 8, 1, 2, 2, 2, 1, 3, 3 }),
            new OneLine(new int[] { 8, 2, 1, 3, 3, 3, 3, 3 }),
            new OneLine(new int[] { 8, 3, 1, 3, 3, 3, 3, 3 }),
            new OneLine(new int[] { 8, 3, 1, 2, 3, 3, 3, 3 }),
        };
        // The lineNum argument is not read; every call returns the same twelve rows.
        return oneLinesTemp;
    }

}
