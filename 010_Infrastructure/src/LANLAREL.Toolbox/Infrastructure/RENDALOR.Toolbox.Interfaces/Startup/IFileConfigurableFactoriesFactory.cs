/*
 * CanHandleThis tells whether a file is recognised and outputs a caption, and GetFactories builds
 * object factories from that file.
 */
using System.Collections.Generic;
using Toolbox.Docking.Api.Objects;

namespace RENDALOR.Toolbox.Interfaces.Startup
{
    public interface IFileConfigurableFactoriesFactory
    {
        bool CanHandleThis(string filename, out string caption);

        IEnumerable<ITbObjectFactory> GetFactories(string filename);
    }
    
}
