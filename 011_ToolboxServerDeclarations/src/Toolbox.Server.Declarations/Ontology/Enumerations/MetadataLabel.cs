/*
 * Twelve metadata labels numbered from zero in declaration order, so inserting or reordering
 * members changes their numbers.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Ontology.Enumerations
{
    [System.Serializable]
    public enum MetadataLabel
    {
        Assay,
        Duration,
        Effect,
        Endpoint,
        Guideline,
        MetaboActivation,
        Organ,
        Reference,
        Strain,
        TestType,
        TypeOfMethod,
        Year
    }
}
