using RENDALOR.Tools;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.CustomTransformation;

namespace Toolbox.General.System
{
    /// <summary>
    /// Provides units module - the module that maintains the units control
    /// </summary>
    [ToolboxServerModule(true, false, "Unit intepreter")]
    [ToolboxClientModule(true, false, "Unit intepreter")]
    public interface IToolboxUnitsModule : IToolboxModule, IToolboxModuleAbout
    {
        /// <summary>
        /// Gets default group of the units
        /// </summary>
        [ToolboxService]
        IFamilyGroup DefaultGroups();

        /// <summary>
        /// Gets custom family converter
        /// </summary>
        [ToolboxService]
        ICustomFamilySerializator CuctomFamilyConverter();

        /// <summary>
        /// Gets the custom family transformer
        /// </summary>
        [ToolboxService]
        ICustomTransformJsonSerializator CustomTransformConverter();
    }
}
