/*
 * Turns ontology values into strings. Nine ontology enumerations (taxonomy label, metadata label,
 * strain, endpoint, activation, species, method type, effect and organ) each have their own
 * getter, and two more methods look up terms for a meta label or meta value within a domain given
 * as a string list.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Ontology.Enumerations;
using StructureMap;

namespace RENDALOR.Toolbox.Server.Declarations.Ontology
{
    public interface IOntologyService
    {
        string GetMetaLabelTerm(IReadOnlyList<string> domain, string metaLabel);
        string GetTaxonomyLabelAsString(TaxonomyLabel taxonomy);
        string GetMetadataLabelAsString(MetadataLabel label);
        string GetMetaValueTerm(IReadOnlyList<string> domain, string metaValue, string aboutMetaLabel);
        string GetStrainValueAsString(Strain strain);
        string GetEndpointValueAsString(Endpoint endpoint);
        string GetActivationValueAsString(Activation activation);
        string GetSpeciesValueAsString(Species species);
        string GetTypeOfMethodValueAsString(TypeOfMethod typeOfMethod);
        string GetEffectValueAsString(Effect effect);
        string GetOrganValueAsString(Organ organ);
    }
}
