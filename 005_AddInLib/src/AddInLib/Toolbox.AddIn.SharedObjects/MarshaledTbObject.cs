/*
 * Base for host-callable wrappers around a single plug-in object of type T. Subclasses convert
 * host baskets through PluginBasket, which binds them to the shared family group.
 */
using System;
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.AddIn.ScharedObjects
{
    public abstract class MarshaledTbObject<T> : MarshalByRefObject, IMarshaledTbObject
        where T : ITbObject
    {
        protected T ToolboxObject;

        protected IFamilyGroup FamilyGroup;

        protected MarshaledTbObject(T tbObject, IFamilyGroup familyGroup)
        {
            ToolboxObject = tbObject;
            FamilyGroup = familyGroup;
        }

        public void SetOptions(string newOptions)
        {
            // Objects that are not ITbObjectTunable reject options with an
            // InvalidOperationException rather than ignoring them.
            if (!(ToolboxObject is ITbObjectTunable tunable))
                throw new InvalidOperationException();
            tunable.SetOptions(newOptions);
        }

        protected ITbBasket PluginBasket(ExTbBasket target)
        {
            var basket = new PluginTBBasket(target, FamilyGroup);
            return basket;
        }
    }
}
