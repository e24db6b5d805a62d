/*
 * Method type: InVitro is zero and the default, InVivo is one.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Ontology.Enumerations
{
    [System.Serializable]
    public enum TypeOfMethod
    {
        InVitro,
        InVivo
    }
}
