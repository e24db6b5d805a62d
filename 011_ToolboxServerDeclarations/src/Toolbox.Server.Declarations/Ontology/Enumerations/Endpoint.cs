/*
 * Ontology endpoints in declaration order: Lc50 is zero, GeneMutation is one.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Ontology.Enumerations
{
    [System.Serializable]
    public enum Endpoint
    {
        Lc50,
        GeneMutation
    }
}
