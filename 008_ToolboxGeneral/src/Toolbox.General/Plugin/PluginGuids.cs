/*
 * Gathers well-known identifiers for extra-action explainers and plugins, both as strings and as
 * Guid values. Some string ids are wrapped in braces and some are not. Guid parsing accepts either
 * form, but plain string comparison treats the two forms as different.
 */
using System;

namespace Toolbox.General.Plugin
{
    public static class PluginGuids
    {
        /// <summary>
        /// These two string keys embed the same GUIDs as ExtraActionDomainExplainGuid and
        /// ExtraActionResultExplainGuid, so a change to one must be made to the other.
        /// </summary>
        public const string DomainExplainerToExtraAction = "EA_Domain_Explain_343D5E2C-1F4D-4BA9-B99C-AD4EE29E0709";
        public const string ResultExplainerToExtraAction = "EA_Result_Explain_9B884799-FD14-4C57-9A78-18735928C512";

        public static Guid ExtraActionDomainExplainGuid = new Guid("343D5E2C-1F4D-4BA9-B99C-AD4EE29E0709");
        public static Guid ExtraActionResultExplainGuid = new Guid("9B884799-FD14-4C57-9A78-18735928C512");
        public const string ExtraActionShowMessageExplainer = "ExtraActionShowMessageResultExplainer_1.0";

        public const string SimilarityOptionsPluginId = "{B56830E1-9A3C-46C9-9536-1CED3108A01D}";
        public const string CalculatorOptionsPluginId = "{9420514D-E82F-484A-813E-BAAAF5714B3B}";
        public const string SimpleBoundariesId = "{8F4C59E6-B389-42DD-AB78-FEFE1DC93000}";
        public const string DomainViewerId = "{3DC82EC8-5309-4A1F-9A4D-5125ED82582E}";

        /// <summary>
        /// Has the same value as EpiVisualizerId, which is kept as a braced string.
        /// </summary>
        public static Guid EpiViewSchemeGuid = new Guid("{4F792E69-1913-48EE-B92E-A07471A98437}");
        public const string EpiVisualizerId = "{4F792E69-1913-48EE-B92E-A07471A98437}";
        public const string OasisProfilerExplainer = "02DC5348-DA46-43F7-8F06-ABDEFB643A8F";
        public const string ShowMetaboliteTreePluginId = "7F2B8913-B3FE-4321-835D-36CBE81E4051";
        public const string SetTreeHierarchyPluginId = "{0E6EFF56-F180-43CC-B648-9FC4FA75F583}";
    }
}
