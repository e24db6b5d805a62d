/*
 * Builds toolbox objects directly from a file, using a StructureMap container passed in by the
 * caller, after CanHandleThis recognises the file.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using StructureMap;

namespace RENDALOR.Toolbox.Interfaces.Startup
{
    public interface IFileConfigurableToolboxObjectFactory
    {
        bool CanHandleThis(string filename, out string caption);

        IEnumerable<IToolboxObject> GetObjects(string filename, IContainer container);
    }
    
}
