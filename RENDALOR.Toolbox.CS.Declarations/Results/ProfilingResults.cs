using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Toolbox.General.EndpointTree;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// The categories a profiler assigns to a chemical.
    /// </summary>
    [DataContract]
    public class ToolboxProfilingResult : ToolboxResult
    {
        public ToolboxProfilingResult(IEnumerable<string> categories)
        {
            Categories = categories.ToList();
        }

        [DataMember]
        public List<string> Categories { get; private set; }
    }

    /// <summary>
    /// A text result, or a warning.
    /// </summary>
    [DataContract]
    public class SimpleStringResult : ToolboxResult
    {
        public SimpleStringResult(string text, bool warning = false)
        {
            Text = text;
            Warning = warning;
        }

        [DataMember]
        public string Text { get; private set; }

        /// <summary>
        /// The text is a warning.
        /// </summary>
        [DataMember]
        public bool Warning { get; private set; }
    }

    /// <summary>
    /// The categories a profiler assigns to the metabolites of a chemical, with the number of metabolites in each.
    /// </summary>
    [DataContract]
    public class ToolboxMetabolismProfilingResult : ToolboxResult
    {
        public ToolboxMetabolismProfilingResult(ushort[] metabolitesCount, IEnumerable<string> categories)
        {
            MetabolitesCount = metabolitesCount;
            Categories = categories.ToList();
        }

        [DataMember]
        public ushort[] MetabolitesCount { get; private set; }

        /// <summary>
        /// The caption of a category with the number of metabolites in it.
        /// </summary>
        public static string FormatResult(int metabolitesCount, string caption)
        {
            return $"{caption} ({metabolitesCount})";
        }

        [DataMember]
        public List<string> Categories { get; private set; }
    }

    /// <summary>
    /// Result of a metaboliser for a chemical.
    /// </summary>
    [DataContract]
    public abstract class ToolboxMetabolismResult : ToolboxResult
    {
        /// <summary>
        /// The text of the cell of <paramref name="node"/>; <paramref name="hasMetabolites"/> tells whether metabolites were found.
        /// </summary>
        public abstract string GetSimpleText(ITreeNode node, out bool hasMetabolites);
    }

    /// <summary>
    /// The number of metabolites found.
    /// </summary>
    [DataContract]
    public class ToolboxMetabolismResultCount : ToolboxMetabolismResult
    {
        public ToolboxMetabolismResultCount(ushort count)
        {
            Count = count;
        }

        [DataMember]
        public ushort Count { get; private set; }

        public override string GetSimpleText(ITreeNode node, out bool hasMetabolites)
        {
            hasMetabolites = Count > 0;
            return Count == 1 ? "1 metabolite" : $"{Count} metabolites";
        }
    }

    /// <summary>
    /// No metabolites were found; <see cref="Remark"/> may tell why.
    /// </summary>
    [DataContract]
    public class ToolboxMetabolismResultNoMetbolites : ToolboxMetabolismResult
    {
        public ToolboxMetabolismResultNoMetbolites(string remark)
        {
            Remark = remark;
        }

        [DataMember]
        public string Remark { get; private set; }

        public override string GetSimpleText(ITreeNode node, out bool hasMetabolites)
        {
            hasMetabolites = false;
            return string.IsNullOrEmpty(Remark) ? "No metabolites" : Remark;
        }
    }
}
