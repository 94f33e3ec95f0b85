// Not in Unity: the engine runs its frames itself. This is the host's entry to the stand-ins in
// UnityEngine.cs and DOTween.cs: a frame step that runs pending Starts, then tweens, then
// coroutines (as the engine resumes them after Update), by the given time times Time.timeScale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator body;
            public float wait;
        }

        internal static void Run(IEnumerator body)
        {
            var routine = new Routine { body = body };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        /// <summary>
        /// Runs the coroutine to its next yield; false when it has ended.
        /// </summary>
        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            var wait = routine.body.Current as WaitForSeconds;
            routine.wait = wait == null ? 0 : wait.seconds;
            return true;
        }

        public static void Step(float deltaTime)
        {
            MonoBehaviour[] pending = starts.ToArray();
            starts.Clear();
            foreach (MonoBehaviour b in pending)
            {
                b.Call("Start");
            }
            float scaled = deltaTime * Time.timeScale;
            DG.Tweening.DOTween.Step(scaled);
            foreach (Routine routine in routines.ToArray())
            {
                routine.wait -= scaled;
                if (routine.wait <= 0 && !Advance(routine))
                {
                    routines.Remove(routine);
                }
            }
        }
    }
}
