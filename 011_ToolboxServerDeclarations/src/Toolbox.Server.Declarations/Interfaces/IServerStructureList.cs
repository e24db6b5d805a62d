/*
 * Gives a structure list server-side identity and hierarchy: an Id, a parent, a root and
 * sub-lists, plus the options it was multiplied with. It also holds information items, which can
 * be updated, read with or without parent lists, and looked up through GetInfoItemCreteList.
 */
using RENDALOR.Toolbox.Interfaces.Chemicals;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Interfaces
{
    using global::Toolbox.General.Reporting;

    using RENDALOR.Toolbox.CS.Declarations.Session;

    /// <summary>
    /// Adds additional server-based properties to IStructureList.
    /// </summary>
    public interface IServerStructureList : IStructureList
    {
        int Id { get; }

        IServerStructureList ParentStructureList { get; }

        IServerStructureList RootList { get; }

        /// <summary>
        /// Gets the options sued to create this list 
        /// </summary>
        ListMultiplicationOptions MultiplicationOptions { get; }

        void UpdateInformationItems(IEnumerable<IInformationItem> itemsToUpdate);

        IReadOnlyList<IInformationItem> GetInformationItems(bool fromParenLists, bool filterItems = true);

        IServerStructureList GetInfoItemCreteList(IInformationItem infoItem);

        IReadOnlyList<IServerStructureList> SubLists { get; }

    }
}
