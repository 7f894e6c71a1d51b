// Stand-in for Unity's Animator and Animation: nothing animates, what is set is stored.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = 1f;
    }

    public class AnimationState
    {
        public static implicit operator bool(AnimationState s) => s != null;
    }

    public class Animation : Behaviour
    {
        string playing;
        // The scene's clips are not modelled: every clip asked for exists.
        public AnimationState this[string name] => new AnimationState();
        public void CrossFade(string animation) => playing = animation;
    }
}
