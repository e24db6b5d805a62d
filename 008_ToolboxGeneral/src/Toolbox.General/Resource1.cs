/*
 * Fixed English texts for Toolbox.General, as static properties that return constant literals:
 * messages first, then captions of category types, then captions of tree node categories. Nothing
 * is looked up by culture.
 */
namespace Toolbox.General
{
    /// <summary>
    /// The English texts of Toolbox.General (in place of the Resource1.resx strings).
    /// </summary>
    public static class Resource1
    {
        /// <summary>
        /// A format string with one {0} slot: string.Format(UnknownMetaData, "X") gives "Unknown
        /// metadata: X".
        /// </summary>
        public static string UnknownMetaData => "Unknown metadata: {0}";
        public static string Data_InvalidData => "Invalid data";
        public static string Data_NoData => "No data";
        public static string Data_NoUnit => "No unit";
        public static string Data_NoValue => "No value";
        /// <summary>
        /// Also a format string whose {0} slot takes one argument; used without string.Format, the
        /// message shows the slot unfilled.
        /// </summary>
        public static string Exception_TooManyDataForChemical => "Too many data for the chemical ({0}); choose an aggregation of the data";
        public static string ScaleUnitInconcistencyName => "Scale/unit inconsistency";
        public static string ParentChemical => "Parent chemical";
        public static string TreeNodeUndefinedValue => "Undefined";
        public static string TreeNodeAdditionalIds => "Additional Ids";

        /// <summary>
        /// Captions don't always follow the property name: CT_EXTENDED shows "Toxicological" and
        /// CT_MECHANISTIC "General Mechanistic", so look up the text here rather than guess it from
        /// the name.
        /// </summary>
        public static string EnCategoryType_Else => "Other";
        public static string CT_Unknown => "Unknown";
        public static string CT_PREDEFINED => "Predefined";
        public static string CT_MECHANISTIC => "General Mechanistic";
        public static string CT_EXTENDED => "Toxicological";
        public static string CT_EXPERIMENTAL_DATA => "Experimental data";
        public static string CT_ENDPOINT_SPECIFIC => "Endpoint Specific";
        public static string CT_EMPIRIC => "Empiric";
        public static string CT_CUSTOM => "Custom";

        /// <summary>
        /// Captions of tree node categories; TreeNodeCategory_Profiling is the caption of the
        /// profiling root node.
        /// </summary>
        public static string TreeNodeCategory_Effect => "Effect";
        public static string TreeNodeCategory_Endpoint => "Endpoint";
        public static string TreeNodeCategory_Duration => "Duration";
        public static string TreeNodeCategory_Strain => "Strain";
        public static string TreeNodeCategory_Guideline => "Test guideline";
        public static string TreeNodeCategory_Reference => "Reference source";
        public static string TreeNodeCategory_Year => "Year";
        public static string TreeNodeCategory_MetaboActivation => "Metabolic activation";
        public static string TreeNodeCategory_MetabolismTransformation => "Metabolism/Transformation";
        public static string TreeNodeCategory_TestType => "Test type";
        public static string TreeNodeCategory_TypeOfMethod => "Type of method";
        public static string TreeNodeCategory_Assay => "Assay";
        public static string TreeNodeCategory_ProfilerName => "Profiler";
        public static string TreeNodeCategory_MetabolismName => "Metabolism";
        /// <summary>
        /// The same text as CT_PREDEFINED, yet a separate property, so changing one leaves the
        /// other as it is.
        /// </summary>
        public static string TreeNodeCategory_Predefined => "Predefined";
        public static string TreeNodeCategory_Parameters => "Parameters";
        public static string TreeNodeCategory_Parameters2D => "2D parameters";
        public static string TreeNodeCategory_Parameters3D => "3D parameters";
        public static string TreeNodeCategory_SubstanceId => "Substance Identity";
        public static string TreeNodeCategory_SubstanceId_CasNumber => "CAS Number";
        public static string TreeNodeCategory_SubstanceId_ChemicalName => "Chemical name";
        public static string TreeNodeCategory_SubstanceId_MolFormula => "Molecular formula";
        public static string TreeNodeCategory_SubstanceId_SMILES => "SMILES";
        public static string TreeNodeCategory_Substance_Type => "Predefined substance type";
        public static string TreeNodeCategory_Substance_Composition => "Composition";
        public static string TreeNodeCategory_Substance_CasSmilesRelation => "CAS-SMILES relation";
        /// <summary>
        /// TreeNodeProfilingRoot.Caption reads this property, so changing the text renames that
        /// node in the tree.
        /// </summary>
        public static string TreeNodeCategory_Profiling => "Profiling";
    }
}
