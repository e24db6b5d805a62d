/*
 * Builds domains out of composable items. The builder creates, saves and loads domains and makes
 * items from exact structures, calculator values, similarity, data queries and profiler
 * categories. It also combines items with AND, OR and inversion, and attaches metabolism to an
 * item. Each item method takes the domain the item belongs to. A producer is handed a task, the
 * builder and the target domain and returns one item, so other objects can supply their own domain
 * conditions.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Interfaces.Control;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Domains.Build
{
    /// <summary>
    /// Chooses how metabolism is applied to a domain item: to all metabolites, to one metabolite,
    /// or to the parent and its metabolites aggregated.
    /// </summary>
    public enum DomainMetaboOptions
    {
        AllMetabolite,
        OneMetabolite,
        AggragateParentAndMetabolite
    }

    [Serializable]
    public enum NumberCompare
    {
        /// <summary>
        /// Comparison used by the single-value ParameterItem overload.
        /// </summary>
        Equal, NotEqual, Lower, Greater, LowerOrEqual, GreaterOrEqual
    }

    public interface IDomainBuilder
    {
        IToolboxDomain CreateDomain();

        void SaveToFile(string filename, IToolboxDomain domain);

        void Save(IToolboxDomain domain);

        IToolboxDomain LoadFromFile(string filename);

        IToolboxDomain LoadFromScheme(string xmlScheme);

        /// <summary>
        /// Inversion, AND and OR all return a new item, so combined items can be nested further.
        /// </summary>
        IDomainItem InvertItem(IToolboxDomain domain, IDomainItem itemToInvert);

        IDomainItem CombineAnd(IToolboxDomain domain, IEnumerable<IDomainItem> items2And);

        IDomainItem CombineOr(IToolboxDomain domain, IEnumerable<IDomainItem> items2Or);

        IDomainItem StructureExact(IToolboxDomain domain, IEnumerable<string> structures);

        // calculator targets
        IDomainItem ParameterItem(IToolboxDomain domain, IToolboxCalculatorInfo calculator, string calcOptions, NumberCompare compare,  double value);
        /// <summary>
        /// Range overload: takes a minimum and a maximum in place of a comparison and a single
        /// value.
        /// </summary>
        IDomainItem ParameterItem(IToolboxDomain domain, IToolboxCalculatorInfo calculator, string calcOptions, double valueMin, double valueMax);

        IDomainItem SimilarityItem(IToolboxDomain domain, string targetSmiles, string similarityOptions);

        // user inputdata
        IDomainItem DataItem(IToolboxDomain domain, DataPointQuery dataPointQuery);
        
        /// <summary>
        /// Takes a category list and also the allCategories and strict flags, which are set
        /// independently of that list.
        /// </summary>
        IDomainItem ProfileItem(IToolboxDomain domain, IProfilerToolboxObjectInfo profiler, string options, IEnumerable<string> categories, bool allCategories, bool strict);

        /// <summary>
        /// Takes an existing item and a metabolism object with its options, and DomainMetaboOptions
        /// selects which metabolic products the item covers.
        /// </summary>
        IDomainItem AddMetabolism(IToolboxDomain domain, IDomainItem toItem, IMetabolismToolboxObjectInfo metabolism, string metaboOptions, DomainMetaboOptions domainMetaboOptions);
    }
    

    public interface IDomainItem
    {
        int Id { get; }
    }

    public interface IDomainProducer
    {
        /// <summary>
        /// Builds one item with the given builder for the given domain, in the context of a task.
        /// </summary>
        IDomainItem GetDomainItem(IToolboxTask task, IDomainBuilder builder, IToolboxDomain forDomain);
    }
}
