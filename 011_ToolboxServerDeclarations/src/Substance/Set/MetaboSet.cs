/*
 * A set of metabolite SMILES whose representative SMILES is its first member and whose substance
 * type is always Metabolite.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Substance.Set
{
    using global::Toolbox.General.Chemical;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    ///  Set of the metabolites
    /// </summary>
    /// <inheritdoc/>
    public class MetaboSet : AbstractSet<Smiles>
    {
        /// <inheritdoc/>
        public override string RSmiles
        {
            get
            {
                // First() throws InvalidOperationException on an empty set, so a MetaboSet needs
                // at least one member before RSmiles is read.
                return members.First().RSmiles;
            }
        }

        /// <inheritdoc/>
        public override SubstanceType SubstanceType
        {
            get { return SubstanceType.Metabolite; }
        }

        /// <inheritdoc/>
        public MetaboSet(IEnumerable<Smiles> elements) : base(elements) { }

    }
}
