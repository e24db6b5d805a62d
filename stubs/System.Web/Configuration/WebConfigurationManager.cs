// Stands in for System.Web.Configuration.WebConfigurationManager (.NET Framework System.Web), which .NET 10 lacks.
// Reads the sections of the application's configuration file through System.Configuration.ConfigurationManager.
using System.Configuration;
using System.ServiceModel.Configuration;

namespace System.Web.Configuration
{
    public static class WebConfigurationManager
    {
        /// <summary>
        /// Gets a configuration section of the application's configuration file. .NET Framework declares
        /// "system.serviceModel/client" in machine.config; here an undeclared client section reads as an empty one.
        /// </summary>
        public static object GetSection(string sectionName)
        {
            var section = ConfigurationManager.GetSection(sectionName);
            if (section == null && sectionName == ClientSection.SectionName)
                return new ClientSection();
            return section;
        }
    }
}
