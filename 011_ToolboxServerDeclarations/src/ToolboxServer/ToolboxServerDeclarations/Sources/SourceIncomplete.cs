using System;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    /// <summary>
    /// Source that is missing stored values and has to be read.
    /// </summary>
    [Serializable]
    public class SourceIncomplete : Source
    {
        public SourceIncomplete(string name, SubstanceSourceQaFlag qaflag) : base(name, qaflag)
        {
            ReadDataRecords = true;
        }

        /// <summary>
        /// Uses the None quality flag. Like the other constructor, it marks the source for reading
        /// and builds HelpFile from configuration.
        /// </summary>
        public SourceIncomplete(string name) : base(name, SubstanceSourceQaFlag.None)
        {
            ReadDataRecords = true;
        }

        /// <summary>
        /// Identifies incomplete source, i.e. it is missing stored values, so it must be read
        /// </summary>
        public bool ReadDataRecords { get; set; }
    }
}
