// Stand-in for the Unity engine: Animator states with a normalized time, and Animation clips.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        int state;
        internal float normalizedTime;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char ch in name) h = (h ^ ch) * 16777619;
                return h;
            }
        }

        /// <summary>
        /// Layer and layerIndex are ignored in this stub, unlike Unity, which keeps a separate
        /// current state for each layer.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            state = stateNameHash;
            this.normalizedTime = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { fullPathHash = state, normalizedTime = normalizedTime };
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public float normalizedTime;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip last played; null for the default clip.</summary>
        public string playing;
        public int timesPlayed;

        public void Play(string clip = null)
        {
            playing = clip;
            timesPlayed++;
        }
    }
}
