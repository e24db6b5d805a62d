// Stands in for System.ServiceModel.Configuration.ClientSection and ChannelEndpointElement (.NET Framework WCF
// configuration), which .NET 10 lacks: the <system.serviceModel><client><endpoint name="..." address="..."/></client>
// section of the application's configuration file, read through System.Configuration. The file declares it with
// <configSections><sectionGroup name="system.serviceModel">
//   <section name="client" type="System.ServiceModel.Configuration.ClientSection, Toolbox"/></sectionGroup></configSections>
using System.Configuration;

namespace System.ServiceModel.Configuration
{
    public sealed class ClientSection : ConfigurationSection
    {
        public const string SectionName = "system.serviceModel/client";

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ChannelEndpointElementCollection Endpoints => (ChannelEndpointElementCollection)base[""];
    }

    [ConfigurationCollection(typeof(ChannelEndpointElement), AddItemName = "endpoint")]
    public sealed class ChannelEndpointElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() => new ChannelEndpointElement();

        protected override object GetElementKey(ConfigurationElement element)
        {
            var endpoint = (ChannelEndpointElement)element;
            return endpoint.Name + "|" + endpoint.Contract;
        }
    }

    public sealed class ChannelEndpointElement : ConfigurationElement
    {
        [ConfigurationProperty("name", DefaultValue = "")]
        public string Name => (string)base["name"];

        [ConfigurationProperty("address")]
        public Uri Address => (Uri)base["address"];

        [ConfigurationProperty("contract", DefaultValue = "")]
        public string Contract => (string)base["contract"];

        // Bindings, behaviours and identities of the endpoint are WCF's business: skipped here.
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value) => true;

        /// <summary>
        /// A misspelt child element or attribute passes silently here; WCF's class rejects it with
        /// a ConfigurationErrorsException.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedElement(string elementName, Xml.XmlReader reader)
        {
            reader.Skip();
            return true;
        }
    }
}
