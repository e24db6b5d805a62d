using System.Collections.Generic;

namespace RENDALOR.Tools.Workflow
{
    /// <summary>
    /// The last actions done, keeping no more than a given number.
    /// </summary>
    public class ActionStack<T>
    {
        private readonly int _capacity;
        private readonly LinkedList<T> _actions = new LinkedList<T>();

        /// <summary>
        /// A stack keeping at most <paramref name="capacity"/> actions.
        /// </summary>
        public ActionStack(int capacity)
        {
            _capacity = capacity;
        }

        /// <summary>
        /// Forgets every action.
        /// </summary>
        public void Clear()
        {
            _actions.Clear();
        }
    }
}
