using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Search;


namespace RENDALOR.MolGraph.SMILES.AtomQualifiers
{
    /// <summary>
    /// Storage Properties for the atom qualifiers
    /// </summary>
    public class AtomQualifiersDescription
    {

        /// <summary>
        /// SMILES type Oasis
        /// </summary>
        public Declarations.AtomQualifierList OasisQualifiers { get; }

        /// <summary>
        /// SMILES type Daylight
        /// </summary>
        public Smart.SmartPropertyDefinitions.SmartPropertyCategory DaylightQualifiers { get; }

        /// <summary>
        /// Values of all possible smiles types for the atom
        /// </summary>
        /// <param name="smilesType"></param>
        public AtomQualifiersDescription(SMILESNotationType smilesType)
        {
            // Every chained constructor runs this first, so the type and both neutral qualifier
            // values are set before the specialised constructor overwrites one of them.
            SMILESType = smilesType;
            OasisQualifiers = AtomQualifierList.None;
            DaylightQualifiers = Smart.SmartPropertyDefinitions.SmartPropertyCategory.Unknown;
        }

        /// <summary>
        /// Qualifier for the createinng specialized SMILES types
        /// </summary>
        /// <param name="smartProperties"></param>
        public AtomQualifiersDescription(Smart.SmartPropertyDefinitions.SmartPropertyCategory smartProperties) :
            this(SMILESNotationType.DaylightSmarts)
        {
            // This runs after the chained constructor, so the type is DaylightSmarts and
            // OasisQualifiers stays None. Only the Daylight set carries a value.
            DaylightQualifiers = smartProperties;
        }

        /// <summary>
        /// Qualifier for the Atom description
        /// </summary>
        /// <param name="oasisProp"></param>
        public AtomQualifiersDescription(AtomQualifierList oasisProp) :
            this(SMILESNotationType.Oasis)
        {
            // This runs after the chained constructor, so the type is Oasis and DaylightQualifiers
            // stays Unknown.
            OasisQualifiers = oasisProp;
        }

        /// <summary>
        /// This is settable, so the notation type can later differ from whichever qualifier set the
        /// constructor filled.
        /// </summary>
        public SMILESNotationType SMILESType { get; set; }
    }

    /// <summary>
    /// Extensions for extracting the atom qualifiers
    /// </summary>

    public static class ExtractQualifiers
    {
        /// <summary>
        /// <para>Get the Daylight fragment of the smiles as per the specialized category of the tags</para>
        /// </summary>
        /// <param name="node">The entnode under exaministion</param>
        /// <param name="nodesInfo">Information on the node for the properties that accompanies the node</param>
        /// <returns></returns>
        public static string DaylightFragmentSmiles(this Declarations.IConnectedAtom node, Smart.SmartPropertyDefinitions.SmartPropertyCategory nodesInfo)
        {
            // This forwards to NodeSmilesExtension, so both call forms give the same fragment
            // text.
            return NodeSmilesExtension.DaylightFragmentSmiles(node, nodesInfo);
        }
    }
}
