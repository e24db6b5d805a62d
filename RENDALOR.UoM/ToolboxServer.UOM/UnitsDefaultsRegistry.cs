using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.StandardDefinition;
using StructureMap;

namespace RENDALOR.ToolboxServer.UOM
{
    /// <summary>
    /// Registers the units of the program: one family group and one custom family serializer for the whole container.
    /// </summary>
    public class UnitsDefaultsRegistry : Registry
    {
        public UnitsDefaultsRegistry()
        {
            For<IFamilyGroup>().Use<DefaultFamilyGroup>().Singleton();
            For<ICustomFamilySerializator>().Use<CustomFamilySerializator>().Singleton();
        }
    }
}
