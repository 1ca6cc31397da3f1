// Stand-in for UnityEngine.MonoBehaviour (Unity engine): Invoke by method name and coroutines; the
// life cycle is run by UnityHost.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            UnityHost.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            UnityHost.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            UnityHost.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            UnityHost.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return UnityHost.IsInvoking(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return UnityHost.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.stopped = true;
        }

        public void StopAllCoroutines()
        {
            UnityHost.StopCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
