using RENDALOR.Toolbox.Server.Declarations;
using StructureMap;

namespace RENDALOR.Toolbox.ServiceImplement.RegistryDSL
{
    /// <summary>
    /// The structure unifier over the SMILES interpreter the container is given, one for the container.
    /// </summary>
    public class StructureUnifierRegistry : Registry
    {
        public StructureUnifierRegistry()
        {
            For<IStructureUnifier>().Use<StructureUnifier>().Singleton();
        }
    }
}
