using RENDALOR.Toolbox.Server.Declarations;
using StructureMap;

namespace RENDALOR.Toolbox.Server.Domain.RegistryDSL
{
    /// <summary>
    /// Data providers of the server: the substance type analyzer by name (the server declarations' only one).
    /// </summary>
    public class TolboxDataProviderRegistry : Registry
    {
        public TolboxDataProviderRegistry()
        {
            For<ISubstanceTypeAnalyzerByName>().Use<DummyNameAnalyzer>();
        }
    }
}
