using System.ComponentModel;

namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    /// <summary>
    /// Specification of aromacity
    /// </summary>
    public enum Aromatic
    {
        /// <summary>
        /// Members take their values from their position: undefined 0, any 1, al 2, ar 3, ar6 4,
        /// ar5 5. Inserting a member shifts the values after it.
        /// </summary>
        [Description("Undefined aromaticity. Matches basic qualifiers.")]
        undefined = 0,

        /// <summary>
        /// Matches aliphatic or aromatic aliphatics atoms. (* or A)
        /// </summary>
        [Description("Both aliphatic and aromatic")]
        any,

        /// <summary>
        /// Matches only aliphatic atoms. (a)
        /// </summary>
        [Description("Aliphatic atom")]
        al,

        /// <summary>
        /// Matches only aromatic atoms. (A)
        /// </summary>
        [Description("Aromatic atom")]
        ar,

        /// <summary>
        /// Matches only aromatic atoms with 6 atom ring. (a6)
        /// </summary>
        [Description("Aromatic atom in six atom membered ring")]
        ar6,

        /// <summary>
        /// Matches only aromatic atoms with 5 atom ring. (a5)
        /// </summary>
        [Description("Aromatic atom in five atom membered ring")]
        ar5,

        /// <summary>
        /// Undefined and False equal undefined (0), and Cbracket equals ar (3). All of them compare
        /// equal to the value they alias.
        /// </summary>
        Undefined = undefined,

        /// <summary> Not aromatic: the values above it can be parsed </summary>
        False = undefined,

        /// <summary> First aromatic value (aromatic atom written in brackets) </summary>
        Cbracket = ar,
    }
}
