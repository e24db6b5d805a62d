/*
 * Plug-in side view of the host catalog, implementing ITbObjectCatalog by forwarding lists, info,
 * options, extra actions and SMILES unification to MarshaledCatalog. On the way it converts
 * plug-in tasks and enums into host types. Unit work stays local: ConvertData, GetAllScales and
 * UnitsManager use the family group given at construction rather than calling the host.
 */
using System.Collections.Generic;
using System.Linq;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Objects.Metabolism;
using Toolbox.Docking.Api.Objects.Profiler;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.Docking.Api.Units;
using Toolbox.Declarations;
using RENDALOR.UoM.Interfaces;
using RENDALOR.Toolbox.Interfaces.Extensions;
using RENDALOR.Toolbox.Interfaces.System;
using Toolbox.Docking.Api.Data;
using Toolbox.General.Data;

namespace Toolbox.AddIn.SharedObjects.Monitoring.Plugin
{
    public abstract class PlugInTBAbstractObjectCatalog<T> : ITbObjectCatalog
        where T: IExTbObjectCatalog
    {
        /// <summary>
        /// External object catalog.
        /// </summary>
        protected T MarshaledCatalog;

        /// <summary>
        /// Global family group.
        /// </summary>
        protected readonly IFamilyGroup FamilyGroup;

        protected PlugInTBAbstractObjectCatalog(T catalog, IFamilyGroup family)
        {
            MarshaledCatalog = catalog;
            FamilyGroup = family;
        }

        public IReadOnlyList<TbObjectId> Calculators => MarshaledCatalog.Calculators;

        public IReadOnlyList<TbObjectId> Metabolisms => MarshaledCatalog.Metabolisms;

        public IReadOnlyList<TbObjectId> Qsars => MarshaledCatalog.Qsars;

        public IReadOnlyList<TbObjectId> Profilers => MarshaledCatalog.Profilers;

        /// <summary>
        /// Throws ArgumentException if the host reports a mode other than Standalone, Server or
        /// Client.
        /// </summary>
        public TbServerMode ServerMode => ScharedObjects.ApiTools.ToTbServerMode(MarshaledCatalog.ServerMode);

        public IEnumerable<TbExtraActionDefinition> GetExtraActions(TbObjectId objectId)
        {
            return MarshaledCatalog.GetExtraActions(objectId);
        }

        #region -- --  Client Module Entry options -- --
        public string GetClientOptionsModule(TbObjectId objectId)
        {
            return MarshaledCatalog.GetClientOptionsModule(objectId);
        }

        

        public string DefaultOptions(TbObjectId objectId, ITbWorkTask task)
        {
            // The plug-in task is wrapped in an ExTbWorkTask before it crosses to the host
            // catalog.
            var wrapped = new ExTbWorkTask(task);
            return MarshaledCatalog.DefaultOptions(objectId, wrapped);

        }
        #endregion

        

        public TbScalarData ConvertData(TbScalarData data, TbUnit toUnit, Chemical chemical)
        {
            // Conversion runs in three steps: the value and the target unit are resolved against
            // FamilyGroup, the scalar is converted with the chemical's SMILES passed along, and
            // the outcome goes back to TbScalarData.
            IScalarData tScal = data.ToToolboxScalar(FamilyGroup);
            IUnitInfo toInfo = toUnit.ToInfo(FamilyGroup);

            IScalarData converted = tScal.ConvertScalar(toInfo, chemical.Smiles);

            return converted.ToScalarData();
        }

        public IEnumerable<TbScale> GetAllScales()
        {
            // Yields one scale per family known to FamilyGroup, built from each family's
            // declaration, in the order AllFamilies returns them.
            IReadOnlyCollection<IUnitFamily> allFamilies = FamilyGroup.AllFamilies();
            List<TbScale> results = allFamilies
                .Select(tbF => tbF.GetDeclaration().ToScale())
                .ToList();
            return results;
        }

        public IFamilyGroup UnitsManager => FamilyGroup;

        public string UnifySmiles(string nonCanonicalSmiles)
        {
            return MarshaledCatalog.UnifySmiles(nonCanonicalSmiles);
        }

        public string UnifyToKekuleSmiles(
            string nonCanonicalSmiles)
        {
            return MarshaledCatalog.UnifyToKekuleSmiles(nonCanonicalSmiles);
        }

        /// <summary>
        /// No unifier object is offered, so SMILES unification goes through UnifySmiles and
        /// UnifyToKekuleSmiles instead.
        /// </summary>
        public ISmilesUnifier SmilesUnifier => null;


        public TbObjectAbout GetAbout(TbObjectId id)
        {
            return MarshaledCatalog.GetAbout(id);
        }


        public virtual TbCalculatorInfo GetCalculatorInfo(TbObjectId id, ITbInitTask initTask)
        {
            // Picks the host task to send: a PlugInTbInitTask or a PluginTbWorkTask hands over its
            // HostTask when that is not null. Otherwise the task is wrapped in a new ExTbInitTask,
            // so an ITbInitTask of any other type still reaches the host.
            return MarshaledCatalog.GetCalculatorInfo(id, (initTask as PlugInTbInitTask)?.HostTask ?? (initTask as PluginTbWorkTask)?.HostTask ?? new ExTbInitTask(initTask));
        }

        public TbMetabolismInfo GetMetabolismInfo(TbObjectId id)
        {
            return MarshaledCatalog.GetMetabolismInfo(id);
        }

        public TbProfilerInfo GetProfilerInfo(TbObjectId id)
        {
            return MarshaledCatalog.GetProfilerInfo(id);
        }

        public TbQsarInfo GetQsarInfo(TbObjectId id)
        {
            return MarshaledCatalog.GetQsarInfo(id);
        }


    }
}
