// Stand-in for UnityEngine.Animator: a plain controller that the host sets up per object, as a
// controller asset would. Parameters (bools, triggers) and declared states, each with a length, an
// optional next state and animation events (a method called by name on the animator's object);
// entering and leaving a state calls the attached StateMachineBehaviours.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string n) => name == n;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour, IStep
    {
        class State
        {
            public string name, next;
            public float length;
            public (float time, string method)[] events;
        }

        List<State> states = new List<State>();
        List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        [NoClone] readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        [NoClone] State current;
        [NoClone] float stateTime;
        [NoClone] int eventsFired;

        // The host: declares a state (the first declared is entered on the animator's first frame).
        public Animator AddState(string name, float length = 0, string next = null, params (float time, string method)[] events)
        {
            states.Add(new State { name = name, length = length, next = next, events = events });
            return this;
        }

        // The host: attaches a StateMachineBehaviour.
        public Animator AddBehaviour(StateMachineBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            return this;
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => behaviours.OfType<T>().ToArray();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            if (value) Enter(name);
        }
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name)
        {
            if (!Enter(name)) parameters[name] = true;
        }
        public void Play(string name) => Enter(name);

        bool Enter(string name)
        {
            State next = states.Find(s => s.name == name);
            if (next == null) return false;
            EnterState(next);
            return true;
        }

        void EnterState(State next)
        {
            State previous = current;
            current = next;
            stateTime = 0;
            eventsFired = 0;
            if (previous != null)
                foreach (var b in behaviours.ToArray()) b.OnStateExit(this, Info(previous), 0);
            foreach (var b in behaviours.ToArray()) b.OnStateEnter(this, Info(next), 0);
        }

        static AnimatorStateInfo Info(State s) => new AnimatorStateInfo { name = s.name };

        void IStep.Step(float dt)
        {
            if (current == null)
            {
                if (states.Count == 0) return;
                EnterState(states[0]);
            }
            State state = current;
            stateTime += dt;
            while (eventsFired < state.events.Length && state.events[eventsFired].time <= stateTime + 1e-5f && current == state)
                gameObject.SendMessage(state.events[eventsFired++].method);
            if (current == state && state.length > 0 && stateTime >= state.length - 1e-5f && state.next != null) Enter(state.next);
        }
    }
}
