/*
 * Analyses a structure list within a task and returns help bits. As an extra-action provider it
 * can also offer actions.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using Toolbox.General.ExtraAction;

namespace RENDALOR.Toolbox.Server.Declarations.Interfaces
{
    using global::Toolbox.General;

    public interface IChemListHelper : IToolboxGhostObject, IExtraActionProvider
    {
        IEnumerable<IHelpBit> AnalyzeList(IStructureList chemList, IToolboxTask relatedTask);
    }
}
