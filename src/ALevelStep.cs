/*
 * One step of a level sequence, holding its uid, name, action and the uid of the step that
 * follows; InvokeStep runs the action after delayTime through GlobalGameOject.DelayMethod and does
 * nothing if the action is null.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class ALevelStep
{
    public int stepUid;
    public UnityAction stepAction;
    public string stepName = string.Empty;
    public int nextStepUid = 1;
    public string nextStepName = string.Empty;
    public ALevelStep(int stepUid, string stepName, UnityAction stepAction, int nextStepUid)
    {
        this.stepUid = stepUid;
        this.stepName = stepName;
        this.stepAction = stepAction;
        this.nextStepUid = nextStepUid;
    }

    public void InvokeStep(float delayTime)
    {
        if (stepAction != null)
        {
            GlobalGameOject.Instance.DelayMethod(() => stepAction.Invoke(), delayTime);
        }
    }
}
