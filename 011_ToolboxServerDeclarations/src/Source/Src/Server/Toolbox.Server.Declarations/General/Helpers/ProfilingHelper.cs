/*
 * Converts profiling categories between the domain model and the docking API model in both
 * directions. Category types map one-to-one, and values outside the listed cases are rejected.
 * Category nodes and their toxicological extra info items are copied recursively, with each
 * converter calling itself for child collections. The API form carries a node's parent as a
 * caption string, while the domain form holds a parent node reference, so converting from the API
 * rebuilds parent links by matching captions once all top-level nodes exist.
 */
using System;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using Toolbox.Docking.Api.Objects.Profiler;
using GedCategType = Toolbox.General.Objects.Profiling.EnCategoryType;
using TbCategType = Toolbox.Docking.Api.Objects.Profiler.TbCategoryType;
using DomCategoryNode = Toolbox.General.Objects.Profiling.ProfilingCategoryNode;
using GedCategoryNode = Toolbox.General.Objects.Profiling.IProfilingCategoryNode;
using GedCategories = Toolbox.General.Objects.Profiling.IProfilingCategories;
using TbCategoryNode = Toolbox.Docking.Api.Objects.Profiler.TbProfilingCategoryNode;
using DomExtraInfoItem = Toolbox.General.Objects.Profiling.ToxicologicalProfilerExtraInfoItem;
using TbExtraInfoItem = Toolbox.Docking.Api.Objects.Profiler.TbToxicologicalProfilerInfoItem;
using DomProfCategs = Toolbox.General.Objects.Profiling.ProfilingCategories;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public static class ProfilingHelper
    {
        public static TbCategType ToTbCategoryType(this GedCategType category)
        {
            switch (category)
            {
                case GedCategType.CtPredefined: return TbCategType.Predefined;
                case GedCategType.CtMechanistic: return TbCategType.Mechanistic;
                case GedCategType.CtEmpiric: return TbCategType.Empiric;
                case GedCategType.CtCustom: return TbCategType.Custom;
                case GedCategType.CtToxicological: return TbCategType.Toxicological;
                case GedCategType.CtEndpointSpecific: return TbCategType.CtEndpointSpecific;
                case GedCategType.CtExperimentalData: return TbCategType.ExperimentalData;
                case GedCategType.CtUnknown: return TbCategType.Unknown;
                // Any value outside the eight listed cases, such as an undefined cast integer,
                // throws ArgumentOutOfRangeException; the reverse mapping below does the same.
                default: throw new ArgumentOutOfRangeException(nameof(category), category, null);
            }
        }

        public static GedCategType FromTbCategoryType(this TbCategType category)
        {
            switch (category)
            {
                case TbCategType.Predefined: return GedCategType.CtPredefined;
                case TbCategType.Mechanistic: return GedCategType.CtMechanistic;
                case TbCategType.Empiric: return GedCategType.CtEmpiric;
                case TbCategType.Custom: return GedCategType.CtCustom;
                case TbCategType.Toxicological: return GedCategType.CtToxicological;
                case TbCategType.CtEndpointSpecific: return GedCategType.CtEndpointSpecific;
                case TbCategType.ExperimentalData: return GedCategType.CtExperimentalData;
                case TbCategType.Unknown: return GedCategType.CtUnknown;
                default: throw new ArgumentOutOfRangeException(nameof(category), category, null);
            }
        }

        private static DomExtraInfoItem GetDomainTox(TbExtraInfoItem apiTox)
        {
            // Children are converted first, depth-first, so the new item is built with its whole
            // converted subtree; Label and Value become the domain item's metadata label and
            // value.
            var childItems = apiTox.Children.Select(GetDomainTox).ToList();
            return new DomExtraInfoItem(apiTox.Label, apiTox.Value, childItems);
        }

        private static TbExtraInfoItem GetApiTox(DomExtraInfoItem domTox)
        {
            // Mirror of GetDomainTox, mapping MetadataLabel and MetadataValue back to the API
            // item's label and value.
            var childItems = domTox.Children.Select(GetApiTox).ToList();
            return new TbExtraInfoItem(domTox.MetadataLabel, domTox.MetadataValue, childItems);
        }

        private static DomCategoryNode GetDomainNode(GedCategoryNode parentNode, TbCategoryNode apiNode)
        {
            var defs = apiNode.ToxProfilerDefinition.Select(GetDomainTox).ToList();
            // A null or empty ChildList selects the leaf constructor; otherwise child nodes are
            // converted recursively with a null parent argument, and the given parentNode goes
            // only to the node built here.
            if (apiNode.ChildList == null || apiNode.ChildList.Count == 0)
            {
                return new DomCategoryNode(apiNode.NodeCaption, apiNode.Version, parentNode, apiNode.Color, defs);
            }
            else
            {
                var childnodes = apiNode.ChildList.Select(d => GetDomainNode(null, d)).ToList();
                return new DomCategoryNode(apiNode.NodeCaption, apiNode.Version, childnodes, parentNode, apiNode.Color, defs);
            }
        }

        public static DomProfCategs FromApiCategories(TbProfilingCategories apiCategories)
        {
            // All top-level nodes are built with no parent first; parent links are set in a second
            // pass, so a parent may appear after its child in ChildList.
            var childnodes = apiCategories.ChildList.Select(a => GetDomainNode(null, a)).ToList();

            foreach (var node in apiCategories.ChildList)
            {
                if (string.IsNullOrEmpty(node.ParentCategory)) continue;

                // Lookups compare each node's FullCaption with the API caption strings and take
                // the first match; a ParentCategory naming no top-level node sets ParentNode to
                // null, and an unmatched NodeCaption changes nothing.
                var tbNode = childnodes.FirstOrDefault(x => x.FullCaption == node.NodeCaption);
                var parent = childnodes.FirstOrDefault(x => x.FullCaption == node.ParentCategory);

                if (tbNode != null)
                {
                    tbNode.ParentNode = parent;
                }
            }

            var res = new DomProfCategs(childnodes, apiCategories.IsSorted, apiCategories.CounterCategory);
            return res;
        }

        private static TbCategoryNode GetApiNode(GedCategoryNode domainNode)
        {
            // ChildList and ToxProfilerDefinition may be null; the null-conditional calls then
            // pass null to the API node constructor instead of an empty collection.
            var childs = domainNode.ChildList?.Select(GetApiNode).ToList();
            var tox = domainNode.ToxProfilerDefinition?.Select(GetApiTox);
            // A root node, having no ParentNode, gets an empty parent caption, which
            // FromApiCategories treats as having no parent.
            var res = new TbCategoryNode(domainNode.NodeCaption, domainNode.Version, domainNode.Color, (domainNode.ParentNode != null ? domainNode.ParentNode.FullCaption : ""), childs, tox);
            return res;
        }

        public static TbProfilingCategories ToApiCategories(this GedCategories domainCategs)
        {
            var childnodes = domainCategs.ChildList.Select(GetApiNode);
            var res = new TbProfilingCategories(childnodes, domainCategs.IsSorted, domainCategs.CounterCategory);
            return res;
        }
    }
}
