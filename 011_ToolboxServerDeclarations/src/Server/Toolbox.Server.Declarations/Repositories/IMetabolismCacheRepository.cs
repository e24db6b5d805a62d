/*
 * Declares a disposable cache of MetabolismResult values, looked up by metaboliser, an int
 * alternative and a parent structure. Add stores a result for a target work basket, and the Get
 * overloads read results back for one parent or for many. Further queries list parents with empty
 * metabolites and error or unmetabolised substances, and DeleteCache clears entries for given
 * metabolisers and sources.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Metabolism;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Objects;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IMetabolismCacheRepository : IDisposable
    {
        void Add(IToolboxMetaboliser metaboliser, int alternative, IWorkBasket target, MetabolismResult metaboresult);
        /// <summary>
        /// Reading requires the caller's IToolboxSubstanceRepository in addition to the
        /// metaboliser, alternative and parent.
        /// </summary>
        MetabolismResult Get(IToolboxSubstanceRepository substanceRepository, IToolboxMetaboliser metaboliser, int alternative, IStructure parent);
        IReadOnlyDictionary<IStructure, MetabolismResult> Get(IToolboxSubstanceRepository substanceRepository, IToolboxMetaboliser metaboliser, int alternative, IEnumerable<IStructure> parents);
        /// <summary>
        /// This form names the metaboliser by Guid instead of IToolboxMetaboliser. Both bulk forms
        /// return a read-only dictionary keyed by parent structure.
        /// </summary>
        IReadOnlyDictionary<IStructure, MetabolismResult> Get(IToolboxSubstanceRepository substanceRepository, Guid metaboliser, int alternative, IEnumerable<IStructure> parents);
        /// <summary>
        /// Each tuple holds the metaboliser Guid, a parentID string, the alternative and
        /// parentTDGJson as a string.
        /// </summary>
        ICollection<(Guid metaboliser, string parentID, int alternative, string parentTDGJson)> GetParentsWithEmptyMetabolites(IEnumerable<Guid> metaboliser);
        ICollection<RegisteredSubstance> GetErrorStructures(IMetabolismToolboxObjectInfo metaboliser, int alternative, IFamilyGroup fgroup);
        void DeleteCache(IEnumerable<IMetabolismToolboxObjectInfo> metaboliser, IEnumerable<ISubstanceSource> sources);
        /// <summary>
        /// Both GetUnmetabolised and GetErrorStructures take an IFamilyGroup alongside the
        /// metaboliser info and alternative.
        /// </summary>
        ICollection<RegisteredSubstance> GetUnmetabolised(IMetabolismToolboxObjectInfo metaboliser, IEnumerable<ISubstanceSource> sources, int alternative, IFamilyGroup fgroup);
    }
}
