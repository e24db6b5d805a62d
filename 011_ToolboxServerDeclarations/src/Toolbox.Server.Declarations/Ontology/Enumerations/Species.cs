/*
 * Two species values: SalmonellaTyphimurium is zero, EscherichiaColi is one.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Ontology.Enumerations
{
    [System.Serializable]
    public enum Species
    {
        SalmonellaTyphimurium,
        EscherichiaColi
    }
}
