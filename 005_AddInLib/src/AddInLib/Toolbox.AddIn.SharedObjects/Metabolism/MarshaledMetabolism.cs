/*
 * Host-callable metabolism wrapper whose AlternativeObserved and GetProducts each convert the host
 * basket into a plug-in basket and forward it to the wrapped metabolism. GetProducts takes the
 * alternative index as a separate argument.
 */
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects.Metabolism;

namespace Toolbox.AddIn.ScharedObjects.Metabolism
{
    public class MarshaledMetabolism : MarshaledTbObject<ITbMetabolism>
    {
        public MarshaledMetabolism(ITbMetabolism tbObject, IFamilyGroup familyGroup)
            : base(tbObject, familyGroup)
        {
        }

        public int AlternativeObserved(ExTbBasket target)
        {
            ITbBasket basket = PluginBasket(target);
            return ToolboxObject.AlternativeObserved(basket);
        }

        public void Dispose()
        {
        }

        public MetabolResult GetProducts(ExTbBasket target, int alternativeObserved)
        {
            ITbBasket basket = PluginBasket(target);
            return ToolboxObject.GetProducts(basket, alternativeObserved);
        }
    }
}
