using System;
using System.Collections.Generic;
using Toolbox.General.Objects;

namespace Toolbox.General.Reporting
{
    /// <summary>
    /// Interface designed to hold state information for a particular abstract report generated within the toolbox ecosystem
    /// </summary>
    public interface IInformationItem : IEquatable<IInformationItem>
    {
            
        /// <summary>
        /// Unique information item id. In practise, the id should not be regenerated, since the obtained value should persist.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// Deep copy of the item, so changing the copy leaves this instance untouched.
        /// </summary>
        IInformationItem DeepClone();

        /// <summary>
        /// Overwrites this item's state from other in place, so every holder of this reference sees
        /// the update without the instance being swapped.
        /// </summary>
        void UpdateFrom(IInformationItem other);


        /// <summary>
        /// Predefined enum which is useful for addressing helpful image for the file
        /// </summary>
        InformationIcon IconType { get; }

        /// <summary>
        /// Containing category of the item
        /// </summary>
        string Domain { get; }

        /// <summary>
        /// Label to be displayed to the user
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// The item has been created be the user, not presented by the server as a default info item.
        /// </summary>
        bool IsUserCreated { get; }

        /// <summary>
        /// How a particular type of report should be treated
        /// </summary>
        InformationAggregation Aggregation { get; }

        /// <summary>
        /// Guid of the assigned report processor. 
        /// </summary>
        string ReportProcessor { get; }

        /// <summary>
        /// Enumerates all dependency of the information item. In this way the core application will be able to regenerate the result depending on the represented object massively.
        /// </summary>
        IEnumerable<IToolboxObjectId> GetRequiredObjects();
    }
}
