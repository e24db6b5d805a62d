using System;
using RENDALOR.MolGraph.Declarations;
using System.Diagnostics.CodeAnalysis;

namespace RENDALOR.MolGraph.Exceptions {
    /// <summary>
    /// Exception that the given valence state is invalid
    /// </summary>
    [Serializable()]
    [SuppressMessage("ReSharper", "SpecifyACultureInStringConversionExplicitly")]
    public class InvalidValentStateException: MoleculeInitException {

        /// <summary>
        /// Initializes new instance of this exception with a <see cref="ChemicalElement"/>
        /// and its <see cref="AtomQualifiers.Charges"/>
        /// </summary>
        /// <param name="element"></param>
        /// <param name="charge"></param>
        public InvalidValentStateException(ChemicalElement element, int charge):base(
            $@"Invalid valent state {element}{(charge == 0 ? "" : $"{(charge > 0 ? "+" : "")}{charge}")}") {
        }
    }
}
