using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    /// <summary>
    /// represents diferent entries for chemical qualifier
    /// </summary>
    public abstract class BaseQualifier : NumEntry, IQualifierParsable
    {
        protected ParsableQualifierCapabilities _parsecapabilites;

        public ParsableQualifierCapabilities ParseCapabilities => _parsecapabilites;
        public string OasisKey => Key;
        public string DaylightKey => Key;

        /// <summary>
        /// Base qualifiers do not parse themselves. ChemicalClass and IsotopesQualifier declare
        /// their own version that returns true.
        /// </summary>
        public bool AllowToParseSelf() { return false; }
        /// <summary>
        /// Every qualifier starts with VALENCY_USER and CANNOT_PARSE set. Subclasses narrow this by
        /// masking _parsecapabilites in their own constructors.
        /// </summary>
        protected BaseQualifier(string key, int number) : base(key, number)
        {
            _parsecapabilites = ParsableQualifierCapabilities.VALENCY_USER;
            _parsecapabilites |= ParsableQualifierCapabilities.CANNOT_PARSE;
        }

        /// <summary>
        /// Registe what this qulifier is doing with atom. All information to atom is regitered with help of this method
        /// </summary>
        /// <param name="value">where semantics metods will be called</param>
        public abstract bool Accept(IEditAtom value);
    }
}
