/*
 * Two activation options; WithS9 is zero, so it is the default.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Ontology.Enumerations
{
    [System.Serializable]
    public enum Activation
    {
        WithS9, WithoutS9
    }
}
