/*
 * Declares persistence for calculator results keyed by SMILES. ICalculatorRepository stores
 * calculator info records and registers or prunes cached calculators. ICalculationsCacheRepository
 * reads, writes and deletes per-SMILES results, and selects registered substances that are not yet
 * calculated or that belong to a calculator's group.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using Toolbox.General.Data;
using Toolbox.General.Substance.QA;
using RENDALOR.UoM.Interfaces;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;
using RENDALOR.Toolbox.Interfaces.Chemicals;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface ICalculatorRepository : ITBRepository<IToolboxCalculationCachePersitedInfo>
    {
        void RegisterCalculators(ICollection<ICachedCalculator> calculators);

        void DeleteDifferentVersions(ICollection<ICachedCalculator> calculators);

        void DeleteDifferentFrom(ICollection<ICachedCalculator> calculators);
    }

    public interface ICalculationsCacheRepository : IDisposable
    {
        IScalarData GetDataForSMILES(Smiles smiles, ICachedCalculator calculator);

        /// <summary>
        /// Ranged calculators return IData rather than a single IScalarData.
        /// </summary>
        IData GetDataForSMILES(Smiles smiles, IRangedCachedCalculator calculator);

        ICollection<ScalarData> GetDataForSMILES(Smiles smiles, ICollection<ICachedCalculator> calculator);

        void WriteDataForSMILES(Smiles smiles, ICachedCalculator calculator, IScalarData value);

        /// <summary>
        /// Writes a batch of SMILES and value pairs for one calculator in a single call.
        /// </summary>
        void WriteDataForCalculator(ICachedCalculator calculator, ICollection<Tuple<Smiles, IScalarData>> results);

        /// <summary>
        /// The SMILES collection is optional and defaults to null.
        /// </summary>
        void DeleteResults(ICachedCalculator calculator, ICollection<Smiles> targetSmiles = null);

        /// <summary>
        /// The two overloads differ only in whether candidates come from substance sources or from
        /// given structures.
        /// </summary>
        ICollection<RegisteredSubstance> GetNotCalculated(ICachedCalculator calculator, IFamilyGroup familyGroup, IEnumerable<ISubstanceSource> source);

        ICollection<RegisteredSubstance> GetNotCalculated(ICachedCalculator calculator, IFamilyGroup familyGroup, IEnumerable<IStructure> structures);

        ICollection<RegisteredSubstance> GetGroup(ICachedCalculator calculator, IFamilyGroup familyGroup, IEnumerable<ISubstanceSource> sources, ICalculatorSearchDefinition searchDefinition);

        ICollection<RegisteredSubstance> GetGroup(ICachedCalculator calculator, IFamilyGroup familyGroup, IEnumerable<RegisteredSubstance> structures, ICalculatorSearchDefinition searchDefinition);
    }
}
