using System.Collections.Generic;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
    /// <summary>
    /// QSAR that can be exported
    /// </summary>
    public interface IToolboxExportableQsar : IToolboxQsar
    {
        IEnumerable<string> Files { get; }
    }
}
