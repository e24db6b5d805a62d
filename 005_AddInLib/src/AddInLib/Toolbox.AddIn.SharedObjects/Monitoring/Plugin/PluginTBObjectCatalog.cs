/*
 * Concrete catalog that binds the abstract plug-in catalog to ExTbObjectCatalog and adds nothing
 * else.
 */
using RENDALOR.UoM.Interfaces;

namespace Toolbox.AddIn.SharedObjects.Monitoring.Plugin
{
    public class PluginTBObjectCatalog : PlugInTBAbstractObjectCatalog<ExTbObjectCatalog>
    {
        public PluginTBObjectCatalog(ExTbObjectCatalog catalog, IFamilyGroup family)
            : base(catalog, family)
        {
        }
    }
}
