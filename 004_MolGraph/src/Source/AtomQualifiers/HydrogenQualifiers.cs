/*
 * Parses an explicit hydrogen count from a qualifier string and writes it onto an atom. A
 * constructor fixes the count and its Daylight and Oasis keys, Parse matches one of those keys in
 * the input, and Accept copies the count to the edited atom.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    internal class HydrogenQualifiers : BaseQualifier, IQualifierParsable
    {
        public int Hattached { get; set; }

        public string OasisKey { get; }

        public string DaylightKey { get; }

        /// <summary>
        /// The base receives the Oasis form as its key and the enum's integer value as its count,
        /// which Hattached mirrors.
        /// </summary>
        public HydrogenQualifiers(Hydrogens attached) : base(
            attached.ToOasis(),
            (int)attached)
        {
            Hattached = (int)attached;

            DaylightKey = attached.ToDayligth();
            OasisKey = attached.ToOasis();
        }

        /// <summary>
        /// Explicit Hydrogens with default value 1
        /// </summary>
        public HydrogenQualifiers() : base("H1", 1)
        {
            Hattached = 1;
            // Both parse keys are the bare "H", so a count of 1 is implied rather than written,
            // while the base key keeps "H1".
            DaylightKey = "H";
            OasisKey = "H";
        }
        public override bool Parse(string key, out int parsedLength, out IStringParsable entry)
        {
            // The Daylight key is tried before the Oasis key, so when both match, the Daylight
            // key's length is reported as consumed.
            if (StringExtensions.AtPosition(key, DaylightKey))
            {
                parsedLength = DaylightKey.Length;
                entry = this;
                return true;
            } else if (StringExtensions.AtPosition(key, OasisKey))
            {
                parsedLength = OasisKey.Length;
                entry = this;
                return true;
            }

            parsedLength = 0;
            entry = null;
            return false;
        }
        public override bool Accept(IEditAtom value)
        {
            value.HydrogensExplicit = Hattached;
            return true;
        }

    }
}
