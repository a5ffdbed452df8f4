// Stand-in for the parts of Unity's UnityEngine.Events and UnityEngine.UI that ElasticCollision
// calls: a button whose onClick keeps its listeners and calls them on Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}
