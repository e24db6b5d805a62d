/*
 * Holds the string keys of explainers, info-item editors and item processors as public constants,
 * each pairing a readable label with a GUID-formatted suffix. Nothing here parses, checks or
 * groups the values; they are plain keys. Because they are declared const, the compiler copies
 * each value into every assembly that references it, so an edited value only reaches those
 * assemblies once they are rebuilt.
 */
namespace Toolbox.General.Explainers
{
    /// <summary>
    /// The default explainers as defined, and implemented in core applications.
    /// <remarks>Some of the Uids are explainers too, but they are not designed to work directly.</remarks>
    /// </summary>
    public static class ExplainerGuids
    {
        /// <summary>
        /// Every member in this first group begins with EXPLAIN-, and none in the second group,
        /// starting at MechanisticSimilarityInfoEditor, does.
        /// </summary>
        public const string Datapoint = @"EXPLAIN-DATAPOINT-D1FB4AE8-43F7-4412-957D-511C40FBE3A5";
        public const string DataCalculatorResult = @"EXPLAIN-DATACALCULATOR-RESULT-BDD0BD5D-B149-4E85-88C2-AD9EE7D06F80";
        public const string QsarPredictionResult = @"EXPLAIN-QSARPREDICTION-RESULT-E588475F-2211-40D9-8595-D397475D4FF2";
        /// <summary>
        /// ChemListView and SubstanceType end in the same GUID part and differ only in their
        /// leading label, so the whole string, not the suffix, keeps them apart.
        /// </summary>
        public const string ChemListView = @"EXPLAIN-ChemicalList-9FCB71B0-9361-425C-81AA-C45EF2BCCF5B";
        public const string SubstanceType = @"EXPLAIN-SUBSTANCE-TYPE-9FCB71B0-9361-425C-81AA-C45EF2BCCF5B";
        /// <summary>
        /// DatabaseAffiliation and InventoryAffiliation likewise share a suffix and are told apart
        /// only by their labels.
        /// </summary>
        public const string DatabaseAffiliation = @"EXPLAIN-DATABASE-AFFILIATION-AFE181CD-8BC8-4725-BCE9-A85D160A2AAF";
        public const string InventoryAffiliation = @"EXPLAIN-INVENTORY-AFFILIATION-AFE181CD-8BC8-4725-BCE9-A85D160A2AAF";
        public const string SimilarityProfile = @"EXPLAIN-SIMILARITY-B8C64DAF-C03B-4166-9264-7BA6D90A5A3B";
        public const string QaCasSmilesRelation = @"EXPLAIN-QACASSMILESRELATION-C67880FD-101E-4F76-9E06-10FDFC636E73";
        public const string CalculatorAsProfile = @"EXPLAIN-CalculatorAsProfile-DD9FB37D-1A90-4686-99B2-081E30533DDA";
        public const string DataPointAsProfile = @"EXPLAIN-DataPointAsProfile-B60D5549-5B8F-4CB3-9CFF-616FCF612E60";
        public const string SubstanceInfo = @"EXPLAIN-SUBSTANCEINFO-C384AC14-C073-45F1-AD45-171CF652B263";
        public const string SimilarityCalculator = @"EXPLAIN-SIMILARITYCALCULATOR-F2FAD7DE-8ACA-48E0-8123-35FB609F7FF6";
        /// <summary>
        /// QSARToolboxDomain and MessageDomainExplainer share the EXPLAIN-DOMAIN- label and differ
        /// only in the suffix, and OASISDomain starts with EXPLAIN-OASIS-DOMAIN-, so a match on the
        /// label alone does not single out one explainer.
        /// </summary>
        public const string QSARToolboxDomain = @"EXPLAIN-DOMAIN-E8C1EA79-7B94-4D51-A60D-32460E0F333F";
        public const string MessageDomainExplainer = @"EXPLAIN-DOMAIN-0B630224-9146-43E8-B606-3B3ADEECAEDC";
        public const string QmrfExplainer = @"EXPLAIN-QMRF-F19FA55E-4E34-4DD5-94F4-2DCD8E241109";
        public const string OASISDomain = @"EXPLAIN-OASIS-DOMAIN-6CD6E8D6-1E70-458E-B907-EB3548E79FA5";
        public const string SelectMixtureComponet = @"EXPLAIN-SelectMixComponetn-17D73815-06AC-4D12-8060-12C30B1D329C";

        /// <summary>
        /// Every processor label in this group ends with Processor, and every editor but
        /// StructuralSimilarityInfoEditor begins with InfoItemEdit-, so that prefix alone does not
        /// find all editors.
        /// </summary>
        public const string MechanisticSimilarityInfoEditor = @"InfoItemEdit-MechanisticSimilarity-ED636EF5-12A2-4454-A8E9-E959B5867206";
        public const string MechanisticSimilarityProcessor = @"MechanisticSimilarityProcessor-8B812584-2877-434E-9299-5EB370F84E8A";
        public const string ChemicalProfileInfoEditor = @"InfoItemEdit-ChemicalProfile-348B2CF5-66F7-46C5-8FC2-485C491B0003";
        public const string ChemicalProfileProcessor = @"ChemicalProfileProcessor-24D62323-D341-4991-B83D-AC0AE0241E00";
        public const string StructuralSimilarityItemProcessor = @"StructuralSimilarityItemProcessor-6AB6CFDF-A800-4918-8478-76268623A22B";
        /// <summary>
        /// Its label repeats StructuralSimilarity instead of using InfoItemEdit-, so a check for
        /// that prefix leaves this editor out.
        /// </summary>
        public const string StructuralSimilarityInfoEditor = @"StructuralSimilarity-StructuralSimilarity-147223F8-D423-42F2-8E08-D23EC133DB30";
        public const string AlertPerformanceItemProcessor = @"AlertPerformanceProcessor-E1C78E71-67C7-4C7E-A96D-EE67452FE743";
        public const string EndpointDataVariationItemProcessor = @"EndpointDataVariationProcessor-5990441B-25A9-472A-9764-AC46084E1604";
        public const string EndpointDataVariationInfoEditor = @"InfoItemEdit-EndpointDataVariation-F70BABF3-2CC5-4639-950D-F8C811F599FE";
        public const string ParameterVariationItemProcessor = @"ParameterVariationProcessor-1F8B8041-6947-4C67-8D8E-F52C878058F9";
        public const string ParameterVariationInfoEditor = @"InfoItemEdit-ParameterVariation-66E60852-836D-406C-AAC7-962E58AB3244";
        public const string TargetInformationProcessor = @"TargetInformationProcessor-1492FDA4-0140-4EFE-94DF-99ADF7BA5522";
        public const string TargetPurityProcessor = @"TargetPurityProcessor-FAF027A1-6C6F-41CE-AB92-7B1AF42D96EF";
        public const string CategoryPurityProcessor = @"CategoryPurityProcessor-B243C722-A7F1-4F44-A965-8B7499184881";
        public const string CategoryMembersProcessor = @"CategoryMembersProcessor-F55F4930-48F7-4586-ACF1-FB04FC2DEFD4";
        public const string CalculatorsValuesProcessor = @"CalculatorsValuesProcessor-65A9B006-CAC9-4882-B0A1-5B0B782B9C40";
        public const string ParametersValuesProcessor = @"ParametersValuesProcessor-C0F20700-D179-4386-ACDE-5EB14DB2B452";
        public const string UserTextProcessor = @"UserTextProcessor-0CC0E26A-376B-487D-8F27-749F185DDE55";
        public const string UserTextEditor = @"InfoItemEdit-UserText-1192B25B-1D8C-4F3F-840C-8C1970C0F64F";
        public const string UserImageProcessor = @"UserImageProcessor-5B0C494A-6A98-4A72-BD0C-1C8F154F25C1";
        public const string UserImageEditor = @"InfoItemEdit-UserImage-9CED599B-2801-477D-ACA8-9A412FD783DD";
        public const string OasisInfoItemProcessor = @"OasisInfoItemProcessor-B1E49B25-61BC-4FE6-85D1-92CD5151D83D";
        public const string CommonProductProcessor = @"CommonProductProcessor-55FF66FF-5CAC-4CE7-9B9D-005AC58DBF20";
    }
}
