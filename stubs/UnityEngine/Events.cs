// Stand-in for the Unity engine (UnityEngine.Events): UnityAction delegates and UnityEvent lists of
// listeners. A listener that throws is logged and the others still run.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners in two lists, as Unity keeps them: persistent ones (wired in a scene or prefab, here
    /// by the host through AddPersistentListener; copied by Instantiate with their targets mapped to
    /// the clone) and runtime ones (AddListener; not copied, and the only ones RemoveAllListeners clears).
    /// Invoke runs the persistent ones first, over a snapshot, so a listener may change the lists.
    /// </summary>
    [Serializable]
    public abstract class UnityEventListeners<TAction> where TAction : Delegate
    {
        [SerializeField] List<TAction> m_PersistentCalls = new List<TAction>();
        [NonSerialized] List<TAction> m_RuntimeCalls = new List<TAction>();

        protected void Add(TAction call)
        {
            if (call == null) throw new ArgumentNullException("call");
            m_RuntimeCalls.Add(call);
        }

        protected void AddPersistent(TAction call)
        {
            if (call == null) throw new ArgumentNullException("call");
            m_PersistentCalls.Add(call);
        }

        public void RemoveAllListeners() { m_RuntimeCalls.Clear(); }

        protected void Run(Action<TAction> call)
        {
            List<TAction> calls = new List<TAction>(m_PersistentCalls);
            calls.AddRange(m_RuntimeCalls);
            foreach (TAction c in calls)
            {
                try { call(c); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventListeners<UnityAction>
    {
        public void AddListener(UnityAction call) { Add(call); }
        /// <summary>The host's scene wiring (the editor's job in Unity).</summary>
        public void AddPersistentListener(UnityAction call) { AddPersistent(call); }
        public void Invoke() { Run(c => c()); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventListeners<UnityAction<T0>>
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        /// <summary>The host's scene wiring (the editor's job in Unity).</summary>
        public void AddPersistentListener(UnityAction<T0> call) { AddPersistent(call); }
        public void Invoke(T0 arg0) { Run(c => c(arg0)); }
    }
}
