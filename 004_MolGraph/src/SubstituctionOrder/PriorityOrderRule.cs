/*
 * Holds one CahnIngoldPrelogRule, created with the class, and returns that same shared instance on
 * every call.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.PriorityOrder
{
    public class FactoryPriorityOrderRule

    {
        private static readonly IPriorityOrderRule cahnIngoldPrelogRule = new CahnIngoldPrelogRule();

        public static IPriorityOrderRule CahnIngoldPrelogRule()
        {
            return cahnIngoldPrelogRule;
        }
    }
}
