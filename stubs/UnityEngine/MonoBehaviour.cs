// Stand-in for the Unity engine: MonoBehaviour, with Awake/Start/Update driven by Scene and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine };
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines) co.stopped = true;
            coroutines.Clear();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal bool stopped;
        double resumeAt;
        int resumeFrame;

        /// <summary>Runs the routine to its next yield once its wait is over; false once it ends.</summary>
        internal bool Advance()
        {
            if (stopped) return false;
            if (Time.frameCount < resumeFrame || Time.now < resumeAt - 1e-6) return true;
            if (!routine.MoveNext()) { stopped = true; return false; }
            resumeFrame = Time.frameCount + 1;
            // Any yielded value other than WaitForSeconds waits one frame here, while Unity waits
            // for a yielded coroutine to finish.
            resumeAt = Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            return !stopped;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
