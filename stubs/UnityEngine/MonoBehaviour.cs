// Stands in for the Unity engine: scripts, their message methods, Invoke and coroutines. Message
// methods are found whatever their access, inherited ones too.
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float seconds)
        {
            Host.invokes.Add((this, methodName, Host.time + seconds));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Start(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Start((IEnumerator)Call(methodName), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var coroutine in Host.coroutines.Where(c => c.owner == this && c.name == methodName).ToArray())
            {
                coroutine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in Host.coroutines.Where(c => c.owner == this).ToArray())
            {
                coroutine.Stop();
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        Coroutine Start(IEnumerator routine, string name)
        {
            var coroutine = new Coroutine { owner = this, body = routine, name = name };
            Host.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal object Call(string methodName, object value = null)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.DoNotWrapExceptions;
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(methodName, flags);
                if (method != null)
                {
                    return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            return null;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string name;
        internal int wakeFrame;
        internal double wakeTime;
        bool stopped;

        internal void Stop()
        {
            stopped = true;
            Host.coroutines.Remove(this);
        }

        /// <summary>
        /// Runs to the next yield: null waits a frame, WaitForSeconds waits game time.
        /// </summary>
        internal void Advance()
        {
            // Only a destroyed owner ends a coroutine here. Unity also stops it when its object is
            // deactivated.
            if (stopped || owner == null || !body.MoveNext() || stopped)
            {
                Stop();
                return;
            }
            wakeFrame = Host.frame + 1;
            wakeTime = body.Current is WaitForSeconds wait ? Host.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
