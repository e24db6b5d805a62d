using System.Collections.Generic;
using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Factory interface representing qsar, profiler, metabolism and calculator factories.
    /// </summary>
    public interface ITbObjectFactory
    {
        /// <summary>
        /// InitFactory runs once before hand-over and reports failures through its bool result and
        /// errorLog.
        /// </summary>
        TbObjectId ObjectId { get; }

        /// <summary>
        /// Bit flags, e.g. WorkWithMixtures | IsThreadSafe = 5.
        /// </summary>
        TbObjectFlags Flags { get; }

        TbObjectAbout ObjectAbout { get; }

        /// <summary>
        /// This method is called only once before factory is given to Toolbox.
        /// </summary>
        /// <param name="errorLog">error log list</param>
        /// <param name="initTask">Init task to indicate time consuming sections</param>
        bool InitFactory(IList<string> errorLog, ITbInitTask initTask);
    }
}
