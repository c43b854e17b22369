// Stand-in for UnityEngine.Events: a parameterless event whose listeners are added in code
// (Button.onClick); invoked by the stand-in Button on a click.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_listeners.Add(call);
        }

        // Runs the listeners present when the call starts, in the order they were added.
        internal void Invoke()
        {
            foreach (UnityAction call in m_listeners.ToArray())
            {
                call();
            }
        }
    }
}
