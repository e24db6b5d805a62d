/*
 * Nine strain values numbered zero to eight in declaration order; Ta97 is the default.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Ontology.Enumerations
{
    [System.Serializable]
    public enum Strain
    {
        Ta97,
        Ta97A,
        Ta98,
        Ta100,
        Ta102,
        Ta1535,
        Ta1537,
        Wp2UvrA,
        Wp2UvrAPkm101
    }
}
