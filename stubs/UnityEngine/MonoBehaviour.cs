// Stand-in for Unity's MonoBehaviour: messages (see Engine) and coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        // The method by name (private too) on the runtime type or its bases.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(Engine.Members))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name != methodName || n > 1) continue;
                    try
                    {
                        return Engine.StartRoutine(this, m.Invoke(this, n == 0 ? null : new[] { value }) as IEnumerator, methodName);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                        return null;
                    }
                }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name + ".");
            return null;
        }

        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, co => co.method == methodName);
    }
}
