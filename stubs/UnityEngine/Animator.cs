// Stand-in for the Unity engine: Animator, with states by name and every clip one second long.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : Component
    {
        string state = "";
        double time;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        List<(string state, float time, string method)> events = new List<(string, float, string)>();

        // An animation event: the method is sent to this object when the state's time passes it.
        public void AddEvent(string stateName, float normalizedTime, string method)
        {
            events.Add((stateName, normalizedTime, method));
        }

        // No state transitions to itself.
        public void SetTrigger(string name)
        {
            if (state != name)
            {
                Play(name, 0, 0);
            }
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            time = normalizedTime;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = (float)time };
        }

        internal void Advance(float step)
        {
            string current = state;
            double from = time;
            time += step;
            foreach (var animationEvent in events.ToArray())
            {
                if (animationEvent.state == current && from <= animationEvent.time && animationEvent.time < time)
                {
                    gameObject.SendMessage(animationEvent.method);
                }
            }
        }
    }
}
