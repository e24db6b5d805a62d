using Toolbox.General.Chemical;

namespace Toolbox.General.Substance
{
    /// <summary>
    /// Interface containing type information of a chemical 
    /// </summary>
    public interface ITypedChemical
    {
        /// <summary>
        /// Gets the chemical type <see cref="Toolbox.General.Chemical.SubstanceType"/>
        /// </summary>
        SubstanceType SubstanceType { get; }

        /// <summary>
        /// Gets the representation <see cref="SubstanceType.Polymer"/> as a random SMILES.
        /// For any other type Canonical CXSMILES is returned. 
        /// </summary>
        string RSmiles { get; }
    }
}
