using System;

namespace Toolbox.General.EndpointTree.Statistic
{
    /// <summary>
    /// Base for labelled metadata groups. The label is stored as given, null included.
    /// </summary>
    [Serializable]
    public class MetaDataLabel
    {
        public string Label { get; private set; }
        
        /// <summary>
        /// Initializes a new instance of MetaDataLabel.
        /// </summary>
        public MetaDataLabel(string label)
        {
            Label = label;
        }
    }
}
