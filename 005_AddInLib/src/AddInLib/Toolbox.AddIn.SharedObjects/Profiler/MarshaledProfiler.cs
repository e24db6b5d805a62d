/*
 * Host-callable profiler wrapper whose GetCategoriesOf converts the host basket into a plug-in
 * basket, asks the wrapped profiler for its categories and copies them into a new List<string>
 * before returning.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects.Profiler;

namespace Toolbox.AddIn.ScharedObjects.Profiler
{
    public class MarshaledProfiler : MarshaledTbObject<ITbProfiler>
    {
        public MarshaledProfiler(ITbProfiler tbObject, IFamilyGroup familyGroup)
            : base(tbObject, familyGroup)
        {
        }

        public List<string> GetCategoriesOf(ExTbBasket target)
        {
            ITbBasket basket = PluginBasket(target);
            return ToolboxObject.GetCategoriesOf(basket).ToList();
        }
    }
}
