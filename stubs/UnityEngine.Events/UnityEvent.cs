// Stand-in for UnityEngine.Events: UnityEvent and UnityEvent<T> keep their listeners and invoke them in
// order. A listener whose target is a scene object is remapped when Instantiate clones it, as Unity
// does with persistent listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected List<Delegate> listeners = new List<Delegate>();

        internal UnityEventBase CloneWith(Func<object, object> remap)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.Select(d => d.Target is Object target
                ? Delegate.CreateDelegate(d.GetType(), remap(target), d.Method)
                : d).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) Engine.Guard(() => a());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg)
        {
            foreach (UnityAction<T0> a in listeners.ToArray()) Engine.Guard(() => a(arg));
        }
    }
}
