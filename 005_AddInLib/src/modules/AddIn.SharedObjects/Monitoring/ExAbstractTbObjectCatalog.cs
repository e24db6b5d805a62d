using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.ScharedObjects;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.Docking.Api.Objects;
using Toolbox.Docking.Api.Objects.Calculator;
using Toolbox.Docking.Api.Objects.Metabolism;
using Toolbox.Docking.Api.Objects.Profiler;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.General;

namespace Toolbox.AddIn.SharedObjects.Monitoring {
    /// <inheritdoc cref="MarshalByRefObject"/>
    /// <inheritdoc cref="IExTbObjectCatalog"/>
    /// <summary>
    /// Providing a proper common API for calculator catalog (calculators, metabolisms, qsars, profilers) to all add-ins. All add-ins must be able implement a proper marshaled cacculator catlaog.
    /// </summary>>
    public abstract class ExAbstractTbObjectCatalog<T> : MarshalByRefObject,IExTbObjectCatalog where T: ITbObjectCatalog {
        /// <summary>
        /// Based family group.
        /// </summary>
        protected IFamilyGroup FamilyGroup;
        /// <summary>
        /// Catalog access object.
        /// </summary>
        protected T HostObject;
        /// <inheritdoc />
        /// <summary>
        /// Gets all possible calculators (the IDs).
        /// </summary>
        public IReadOnlyList<TbObjectId> Calculators => HostObject.Calculators.ToList();
        /// <inheritdoc />
        /// <summary>
        /// Gets all possible metabolisms (the IDs).
        /// </summary>
        public IReadOnlyList<TbObjectId> Metabolisms => HostObject.Metabolisms.ToList();
        /// <inheritdoc />
        /// <summary>
        /// Gets all possibles qsars (the IDs).
        /// </summary>
        public IReadOnlyList<TbObjectId> Qsars => HostObject.Qsars.ToList();

        /// <inheritdoc />
        /// <summary>
        /// Implicit mode of the calculator catalog.
        /// <remarks>
        /// Always matched with the mode of <see cref="!:ITbCalcService.MorphoMode" /> - so there are not any reason to use it.
        /// </remarks>
        /// </summary>
        public ServerMode ServerMode => ApiTools.ToServerMode(HostObject.ServerMode);

        /// <inheritdoc />
        /// <summary>
        /// Gets a list of all the profiling supplied services (descriptors) indentifiers.
        /// </summary>
        public IReadOnlyList<TbObjectId> Profilers => HostObject.Profilers.ToList();
        /// <inheritdoc />
        /// <summary>
        /// Initial informations about the calculator. It is the only available way for getting metadata informations.
        /// </summary>
        /// <param name="id">Calculator identifier.</param>
        /// <param name="initTask">Inicialitzation task.</param>
        /// <returns>Calculator's informations.</returns>
        public TbCalculatorInfo GetCalculatorInfo(TbObjectId id, ExTbInitTask initTask) {
            // The host gets the original ITbInitTask behind the marshaled wrapper. A null initTask
            // throws here, before the host is called.
            return HostObject.GetCalculatorInfo(id, initTask.HostTask);
        }

        /// <inheritdoc />
        /// <summary>
        /// Initial informatiosn about the metabolim layer. It is only available way for gering the metadata informations.
        /// </summary>
        /// <param name="id">Metabolism identifier.</param>
        /// <returns>Metabolites informations.</returns>
        public TbMetabolismInfo GetMetabolismInfo(TbObjectId id) {
            // This call and the other info getters pass the id through and return the host's
            // object unchanged.
            return HostObject.GetMetabolismInfo(id);
        }

        /// <inheritdoc />
        /// <summary>
        /// Initial informations about the profiling service. It is the only available way for accessing metadata informations.
        /// </summary>
        /// <param name="id">Profiler identifier.</param>
        /// <returns>Profiler informations and metadata.</returns>
        public TbProfilerInfo GetProfilerInfo(TbObjectId id) {
            return HostObject.GetProfilerInfo(id);
        }

        /// <inheritdoc />
        /// <summary>
        /// Initial informations about the model. It is the only available way for accessing to metadata informations.
        /// </summary>
        /// <param name="id">Qsar identifier.</param>
        /// <returns>Model informations and metainformations.</returns>
        public TbQsarInfo GetQsarInfo(TbObjectId id) {
            return HostObject.GetQsarInfo(id);
        }

        /// <summary>
        /// Gets the extra actions of the given object.
        /// </summary>
        /// <param name="objectId">Object identifier.</param>
        /// <returns>Extra actions.</returns>
        public IEnumerable<TbExtraActionDefinition> GetExtraActions(TbObjectId objectId) {
            // The host sequence is returned without ToList, unlike the id lists, so any deferred
            // work runs when the caller enumerates.
            return HostObject.GetExtraActions(objectId);
        }
        /// <inheritdoc />
        /// <summary>
        /// Gets the client-side options module for the respective back-end calculator.
        /// </summary>
        /// <param name="objectId">Object identifier.</param>
        /// <returns>Client options module.</returns>
        public string GetClientOptionsModule(TbObjectId objectId) {
            return HostObject.GetClientOptionsModule(objectId);
        }
        /// <inheritdoc />
        /// <summary>
        /// Creation of the options with the current value of the object.
        /// </summary>
        /// <param name="objectId">Object identifier.</param>
        /// <param name="task">Work task provided to the work task.</param>
        /// <returns>Strigified options with the current parametrization of the calculator.</returns>
        public string DefaultOptions(TbObjectId objectId, ExTbWorkTask task) {
            // The host gets the original ITbWorkTask behind the marshaled wrapper. A null task
            // throws before the host is reached.
            return HostObject.DefaultOptions(objectId, task.HostWorkTask);
        }
        /// <inheritdoc />
        /// <summary>
        /// Exctracly the same method as <see cref="!:ITbCalcService.UnifySmiles(System.String)" />. Therefore the invoking should be used only from the core of the whole
        /// KNIME-Mayor-Plugin.
        /// </summary>
        /// <param name="nonCanonicSmiles"></param>
        /// <returns></returns>
        public string UnifySmiles(string nonCanonicSmiles) {
            // The SMILES text is passed through unchanged. The result is whatever the host
            // returns.
            return HostObject.UnifySmiles(nonCanonicSmiles);
        }

        /// <summary>
        /// Delegates to the host's UnifyToKekuleSmiles with the same argument.
        /// </summary>
        public string UnifyToKekuleSmiles(string nonCanonicSmiles) {
            return HostObject.UnifyToKekuleSmiles(nonCanonicSmiles);
        }
        /// <inheritdoc />
        /// <summary>
        /// Calling the inner about body call.
        /// </summary>
        /// <param name="id">Calcultor identifier.</param>
        /// <returns>About informations about the sourcefile.</returns>
        public TbObjectAbout GetAbout(TbObjectId id) {
            return HostObject.GetAbout(id);
        }

        /// <summary>
        /// Creation of the catalog wrapper around the hosted catalog.
        /// </summary>
        /// <param name="hostObjectCatalog">Hosted catalog.</param>
        public ExAbstractTbObjectCatalog(T hostObjectCatalog) {
            // HostObject is never null-checked and every member dereferences it. FamilyGroup is
            // not set here and stays null unless a derived class assigns it. The id list
            // properties call ToList on every read, so each read builds a new list and enumerates
            // the host again. Read them once rather than inside a loop.
            HostObject = hostObjectCatalog;
        }
    }
}
