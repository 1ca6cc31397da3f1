/*
 * Supplies a lazily created scene object that runs helper work. Every frame, Update calls the
 * action of each SortAction in updateActionList in list order. DelayAction schedules a callback
 * through a coroutine on this component. Instance creates a fresh GameObject whenever no live
 * instance exists.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class LevelTools : MonoBehaviour
{
    private static LevelTools _instance;

    //用于要进行update方法的轮询
    private Dictionary<string, UnityEngine.Events.UnityAction> updateActions = new Dictionary<string, UnityEngine.Events.UnityAction>();
    private List<SortAction> updateActionList = new List<SortAction>();

    public LevelTools()
	{

	}

    public static LevelTools Instance
    {
        get
        {
            // The gameObject check lets a destroyed instance be replaced instead of being
            // returned.
            if (_instance == null || _instance.gameObject == null)
            {
                _instance = new GameObject("LevelTools").AddComponent<LevelTools>();
                _instance.Init();
            }
            return _instance;
        }
    }

    private void Init()
    {
    }

    public void Update()
    {
        // The count is read once, so actions appended during this pass first run on the next
        // frame.
        int count = updateActionList.Count;
        for (int i = 0; i < count; i++)
        {
            updateActionList[i].action();
        }
    }

    //延时执行某个方法
    public void DelayAction(UnityEngine.Events.UnityAction action, float delayTime)
    {
        StartCoroutine(delayAction(action, delayTime));
    }

    private IEnumerator delayAction(UnityEngine.Events.UnityAction action, float delayTime)
    {
        // WaitForSeconds uses scaled time, so Time.timeScale stretches or shrinks the delay. The
        // coroutine also stops if this object is destroyed or deactivated.
        yield return new WaitForSeconds(delayTime);
        action();
    }
}
