/*
 * Taxonomy labels from Species (zero) to Kingdom (three).
 */
namespace RENDALOR.Toolbox.Server.Declarations.Ontology.Enumerations
{
    [System.Serializable]
    public enum TaxonomyLabel
    {
        Species,
        Class,
        Phylum,
        Kingdom
    }
}
