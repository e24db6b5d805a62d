/*
 * Represents one atom charge as a parse entry. The constructor derives Daylight and Oasis text
 * keys from the charge, Parse recognises either key in the input and returns this instance, and
 * Accept stores the charge on the edited atom. BasicQualifier reports Charges as the qualifier
 * type.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;


namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    internal class ChargeQualifier : BaseQualifier, IQualifierParsable
    {
        public Charges Charge { get; }

        public int Count { get; }

        public string OasisKey { get; }

        public string DaylightKey { get; }

        #region Constructors

        public ChargeQualifier(string key, Charges charge) : base(
            key, (int)charge)
        {
            Count = (int)charge;
            // The keys stay empty for a charge whose integer value is 0; only a non-zero charge
            // gets keys from ToDaylight and ToOasis.
            DaylightKey = "";
            OasisKey = "";
            if (Count != 0)
            {
                DaylightKey = charge.ToDaylight();
                OasisKey = charge.ToOasis();
            }
            Charge = charge;
        }

        #endregion 
        public override bool Parse(string key, out int parsedLength, out IStringParsable entry)
        {
            // Okay, I understand that it is weird, but the charges which are positive are normally
            // ordered like that ... (for integers)
            if (StringExtensions.AtPosition(key, DaylightKey))
            {
                // Daylight is checked first; on a match the parsed length is that key's length and
                // the entry is this instance.
                parsedLength = DaylightKey.Length;
                entry = this;
                return true;
            }
            else if (StringExtensions.AtPosition(key, OasisKey))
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
            qualifierType = typeof(Charges);
            return true;
        }

        public override bool Accept(IEditAtom value)
        {
            // Overwrites the atom's charge and always reports success.
            value.Charge = Charge;
            return true;
        }
    }
}
