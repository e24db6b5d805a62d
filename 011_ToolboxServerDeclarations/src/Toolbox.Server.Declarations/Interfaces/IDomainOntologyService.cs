/*
 * Adds domain-aware text lookups to the ontology service. It picks a preferred chemical name,
 * finds meta titles that match a default one, ontologizes a data point, and describes positions,
 * meta labels and meta values for a domain given as a rigid path.
 */
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Ontology;
using StructureMap;
using System.Collections.Generic;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.Interfaces
{
    public interface IDomainOntologyService : IOntologyService
    {
        string GetPreferredChemName(IEnumerable<string> chemNames);
        IEnumerable<string> GetMatchingMetaTitles(string defaultMetaTitle);
        /// <summary>
        /// Returns OntologizedDataPoint, i.e. with TypeOfInformation removed and a matching Value according to Domain and DefaultMeta
        /// </summary>        
        global::Toolbox.General.Data.IPositionalData OntologizeDataPoint(global::Toolbox.General.Data.IPositionalData dataPoint);

        string GetPositionInfo(global::Toolbox.General.EndpointTree.IRigidPath position);
        string GetMetaLabelInfo(global::Toolbox.General.EndpointTree.IRigidPath domain, string metaLabel);
        /// <summary>
        /// Returns a string and passes the value's unit back through the out parameter.
        /// </summary>
        string GetMetaValueInfo(global::Toolbox.General.EndpointTree.IRigidPath domain, string metaLabel, string metaValue, out string unit);
        /// <summary>
        /// Overload of the inherited GetMetaValueTerm that takes the domain as an IRigidPath
        /// instead of a string list.
        /// </summary>
        string GetMetaValueTerm(global::Toolbox.General.EndpointTree.IRigidPath domain, string metaValue, string aboutMetaLabel);

        string GetMetaValue(IDescription description, string defaultMetaTitle);
    }
}
