using System;

namespace Toolbox.General.Substance.QA
{
    /// <summary>
    /// Interface that represents structure containing information about source containing chemical information
    /// </summary>
    public interface ISubstanceSource
    {
        /// <summary>
        /// Get unique identification number of the source
        /// </summary>
        Int32? Id { get; }

        /// <summary>
        /// Get preferred shortcut name of the source
        /// </summary>
        String Name { get; }
        
        /// <summary>
        /// Get <see cref="SubstanceSourceQaFlag">QA flag</see> that represents quality of the information of the source
        /// </summary>
        SubstanceSourceQaFlag QAFlag { get; }
    }
}
