/*
 * Toolbox object that is notified when other objects are created or updated, is asked before a
 * deletion, and takes part in deleting.
 */
using RENDALOR.Toolbox.Interfaces.Control;
using Toolbox.Declarations;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects
{
    public interface IObjectConsumer : IToolboxObject
    {
        /// <summary>
        /// Returns a bool and gives its explanation through the out string, which C# requires to be
        /// assigned on every return path.
        /// </summary>
        bool QueryDeleteToolboxObject(IToolboxObject delObject, out string disagreementDetails);
        bool DeleteToolboxObject(IToolboxObject delObject, IToolboxTask tbTask);
        void NewObjectNotification(IToolboxObject newObject, IToolboxTask tbTask);
        void UpdateObjectNotification(IToolboxObject newObject, IToolboxTask tbTask);
    }

}
