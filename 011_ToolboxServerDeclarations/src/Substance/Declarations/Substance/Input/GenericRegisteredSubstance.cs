/*
 * Declares an internal class that has only an empty public constructor.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{
    class GenericRegisteredSubstance
    {
        public GenericRegisteredSubstance()
        {
        }
    }
}
