using StructureMap;

namespace RENDALOR.Toolbox.Server.Domain.RegistryDSL
{
    /// <summary>
    /// Registrations of the server's structure map that the other registries leave; the copier needs none beyond them.
    /// </summary>
    public class SmapRegistryDSL : Registry
    {
    }
}
