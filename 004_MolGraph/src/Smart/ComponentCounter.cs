namespace RENDALOR.MolGraph.Smart.SubSearch {
    /// <summary>
    /// Count items in component, enabled connect smart object
    /// </summary>
    public class ComponentCounter {
        /// <summary>
        /// Gets or sets index of matched component
        /// </summary>
        public int ComponentIndex { get; set; }

        /// <summary>
        /// Gets or sets counter of matched items in component
        /// </summary>
        public int Counter;

        /// <summary>
        /// Create new component counter
        /// </summary>
        public ComponentCounter() {
            // Component index 0 means this target component is not bound to any query component
            // yet; AllowMatch treats it as free.
            ComponentIndex = 0;
            Counter = 0;
        }
    }
}
