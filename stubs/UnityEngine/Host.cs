// Stands in for the Unity engine: the host's own part, which Unity does from its scenes and its
// player loop. Run advances frames, Press and Release set the keys of the coming frame, Reset
// clears everything between runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;
        const double Slack = 1e-4;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object target, double time)> destroys = new List<(Object, double)>();
        internal static double time;
        internal static int frame;

        public static void Run(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        public static void Reset()
        {
            foreach (var gameObject in objects.ToArray())
            {
                gameObject.Kill();
            }
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            time = 0;
            Time.timeScale = 1f;
            Cursor.visible = true;
            SceneManagement.SceneManager.activeScene = "";
        }

        internal static bool Due(double when)
        {
            return when <= time + Slack;
        }

        static void Step()
        {
            frame++;
            // Every frame is exactly 1/60 second scaled by timeScale; unlike Unity, deltaTime does
            // not follow the real frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;

            foreach (var behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }

            // No FixedUpdate is sent in this loop, unlike Unity, which calls it on a fixed physics
            // step.
            var running = behaviours.Where(b => b.started && b.isActiveAndEnabled).ToArray();
            Send(running, "Update");

            foreach (var invoke in invokes.ToArray())
            {
                if (Due(invoke.time))
                {
                    invokes.Remove(invoke);
                    if (invoke.target != null)
                    {
                        invoke.target.Call(invoke.method);
                    }
                }
            }

            foreach (var coroutine in coroutines.ToArray())
            {
                if (frame >= coroutine.wakeFrame && Due(coroutine.wakeTime))
                {
                    coroutine.Advance();
                }
            }

            Send(running, "LateUpdate");

            foreach (var destroy in destroys.ToArray())
            {
                if (Due(destroy.time))
                {
                    destroys.Remove(destroy);
                    destroy.target.Kill();
                }
            }

            Input.down.Clear();
            Input.up.Clear();
        }

        /// <summary>
        /// Only the scripts that were running when the frame began, and still are.
        /// </summary>
        static void Send(MonoBehaviour[] running, string message)
        {
            foreach (var behaviour in running)
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.Call(message);
                }
            }
        }
    }
}
