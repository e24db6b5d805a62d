namespace RENDALOR.Toolbox.Server.Declarations.Substance
{
    using global::Toolbox.General.Substance.QA;

    /// <summary>
    /// <para>The quality of the input relations (CAS-SMILES  CAS-Name, Name-Smiles).</para>
    /// <para>If the quality is set as <code>SubstanceSourceQaFlag.None</code>, the quality of the sources is used.</para>
    /// </summary>
    public class InputRelationQuality
    {
        /// <summary>
        /// Quality of the relations CAS-SMILES
        /// </summary>
        private SubstanceSourceQaFlag _relCASSMILES = SubstanceSourceQaFlag.None;

        /// <summary>
        /// Quality of the relations Name-SMILES
        /// </summary>
        private SubstanceSourceQaFlag _relNameSMILES = SubstanceSourceQaFlag.None;

        /// <summary>
        /// Quality of the relations CAS-NAME
        /// </summary>
        private SubstanceSourceQaFlag _relCASNAME = SubstanceSourceQaFlag.None;

        /// <summary>
        /// The source of the substances
        /// </summary>
        private ISubstanceSource _source;

        /// <summary>
        /// Initializes a new instance of the <see cref="InputRelationQuality"/> class.
        /// </summary>
        /// <param name="source">The source of the input</param>
        public InputRelationQuality(ISubstanceSource source)
        {
            // A null source is allowed here and can be assigned later through Source.
            _source = source;
        }

        /// <summary>
        /// Gets or sets the quality of the CAS-NAME relation
        /// </summary>
        public SubstanceSourceQaFlag RelationCASName
        {
            // ?? binds tighter than ?:, so the source flag is used only while the own flag is
            // None. With no source the result is None, and setting None restores the fallback.
            get { return _relCASNAME == SubstanceSourceQaFlag.None ? _source?.QAFlag ?? SubstanceSourceQaFlag.None : _relCASNAME; }
            set { _relCASNAME = value; }
        }

        /// <summary>
        /// Gets or sets the quality of the CAS-SMILES relation
        /// </summary>
        public SubstanceSourceQaFlag RelationCasSMILES
        {
            // Same fallback to the source flag as RelationCASName.
            get { return _relCASSMILES == SubstanceSourceQaFlag.None ? _source?.QAFlag ?? SubstanceSourceQaFlag.None : _relCASSMILES; }
            set { _relCASSMILES = value; }
        }

        /// <summary>
        /// Gets or sets the quality of the NAME-SMILES relation
        /// </summary>
        public SubstanceSourceQaFlag RelationNameSMILES
        {
            get { return _relNameSMILES == SubstanceSourceQaFlag.None ? _source?.QAFlag ?? SubstanceSourceQaFlag.None : _relNameSMILES; }
            set { _relNameSMILES = value; }
        }

        /// <summary>
        /// Gets or sets the source of the input
        /// </summary>
        public ISubstanceSource Source
        {
            get { return _source; }
            set
            {
                // The source can be set only once. While it is null it accepts a value; afterwards
                // every assignment, including null, is ignored.
                if (_source == null) _source = value;
            }
        }
    }
}
