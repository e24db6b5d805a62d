/*
 * Declares disposable quality queries on the CAS and SMILES relation of a registered substance.
 * Each kind of query, whether relation info, relation quality or an explanation as
 * SourceAssignedInfo entries, can be called with a RegisteredSubstance or with its Guid.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.QA;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IQaRepository : IDisposable
    {
        CasSmilesRelationInfo GetCasSmilesRelationInfo(RegisteredSubstance registeredSubstance);
        CasSmilesRelationInfo GetCasSmilesRelationInfo(Guid registeredSubstanceId);

        /// <summary>
        /// The batch overload takes a read-only list and has no Guid counterpart.
        /// </summary>
        IEnumerable<RelationQuality> GetCasSmilesRelationQuality(IReadOnlyList<RegisteredSubstance> registeredSubstance);
        RelationQuality GetCasSmilesRelationQuality(RegisteredSubstance registeredSubstance);
        RelationQuality GetCasSmilesRelationQuality(Guid registeredSubstanceId);
        IReadOnlyList<SourceAssignedInfo> ExplainCasSmilesRelationQuality(RegisteredSubstance registeredSubstance);
        IReadOnlyList<SourceAssignedInfo> ExplainCasSmilesRelationQuality(Guid registeredSubstanceId);
    }
}
