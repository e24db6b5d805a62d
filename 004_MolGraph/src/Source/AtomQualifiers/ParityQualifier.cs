/*
 * Wraps one stereo parity value as a parse entry whose Daylight and Oasis keys are recomputed from
 * the parity on each access. Parse matches only the notations the parity belongs to, and Accept
 * writes the parity onto the edited atom.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;


namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public  class ParityQualifier : BaseQualifier, IQualifierParsable
    {
        private readonly Parity _currentParity;

        #region Constructors


        /// <summary>
        /// The base key comes from ToLine rather than from either parse key; the count is the
        /// enum's integer value.
        /// </summary>
        public ParityQualifier(Parity currentParity) : base(
            currentParity.ToLine(),
            (int)currentParity)
        {
            _currentParity = currentParity;
        }

        #endregion

        public string OasisKey => _currentParity.ToOasis();

        public string DaylightKey => _currentParity.ToDayligth();

        public override bool Parse(string key, out int parsedLength, out IStringParsable entry)
        {
            // A key is tried only if IsDayligth or IsOasis says the parity belongs to that
            // notation, so a parity of one notation never matches the other's text; Daylight is
            // tried first.
            if (_currentParity.IsDayligth() && StringExtensions.AtPosition(key, DaylightKey))
            {
                parsedLength = DaylightKey.Length;
                entry = this;
                return true;
            }
            if (_currentParity.IsOasis() && StringExtensions.AtPosition(key, OasisKey))
            {
                parsedLength = OasisKey.Length;
                entry = this;
                return true;
            }

            parsedLength = 0;

            entry = null;
            return false;
        }

        public bool BasicQualifier(out System.Type qualifierType)
        {
            qualifierType = typeof(Parity);
            return true;
        }


        public override bool Accept(IEditAtom value)
        {
            value.Parity = _currentParity;
            return true;
        }
    }
}
