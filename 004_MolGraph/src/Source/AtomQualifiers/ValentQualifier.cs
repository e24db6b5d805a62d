/*
 * Represents one valence state, using the enum name as the base key and as both notation keys.
 * Parse consumes that name in the input and Accept stores the state on the edited atom.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;


namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class ValentQualifier : BaseQualifier, IQualifierParsable
    {
        private readonly ValentStates _vState;

        #region Constructors


        public ValentQualifier(ValentStates vState) : base(
            vState.ToString(),
            (int)vState)
        {
            _vState = vState;
        }

        #endregion

        public string OasisKey => _vState.ToString();

        public string DaylightKey => _vState.ToString();


        public override bool Parse(string key, out int parsedLength, out IStringParsable entry)
        {

            // Checking only OasisKey is enough because both keys are the same ToString text; on a
            // match, the name's length is reported as parsed.
            if (StringExtensions.AtPosition(key, OasisKey))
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
            value.ValentState = _vState;
            return true;
        }
    }
}
