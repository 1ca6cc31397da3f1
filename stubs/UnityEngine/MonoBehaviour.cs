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

        public void CancelInvoke(string methodName)
        {
            UnityHost.CancelInvoke(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return UnityHost.StartCoroutine(this, routine);
        }
    }
}
