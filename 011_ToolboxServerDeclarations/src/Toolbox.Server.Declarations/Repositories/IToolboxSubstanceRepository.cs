using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using System;
using System.Collections.Generic;
using Toolbox.General.Chemical;
using Toolbox.General.Server;
using Toolbox.General.Substance.Id;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IToolboxSubstanceRepository : IDisposable
    {
        /// <summary>
        /// Gets all source registrated substances
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        ICollection<ChemId> GetSourceSubstanceIds(ISubstanceSource source);

        /// <summary>
        /// Inverts the substance source info 
        /// </summary>
        /// <param name="sources"></param>
        /// <param name="substances"></param>
        /// <returns></returns>
        ICollection<RegisteredSubstance> Invert(
            IEnumerable<ISubstanceSource> sources, IEnumerable<RegisteredSubstance> substances);

        /// <summary>
        /// Get all substances filtered only by their specific source
        /// </summary>
        /// <param name="source">predefined source, query all sources if source is empty</param>
        /// <param name="subsancesOftype"></param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetAll(IEnumerable<ISubstanceSource> source, IEnumerable<SubstanceType> subsancesOftype);

        /// <summary>
        /// Get all substances filtered only by their specific source
        /// </summary>
        /// <param name="source">predefined source, query all sources if source is empty</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetAll(IEnumerable<ISubstanceSource> source);

        /// <summary>
        /// Gets the substances by cas or any other parameter.
        /// </summary>
        /// <param name="cas">The cas.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetByCas(int cas);

        /// <summary>
        /// Gets the substances by an additional identifier.
        /// </summary>
        /// <param name="customId">The custom identifier.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetByAdditionalId(IdRecord customId);

        /// <summary>
        /// Gets the by smile.
        /// </summary>
        /// <param name="smiles">The smile.</param>
        /// <param name="performIn2D">if set to <c>true</c> [calculate in2 d].</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetBySMILES(string smiles, bool performIn2D);

        /// <summary>
        /// Gets the toolbox chemicals whose name matches exactly.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetByNameExact(string name);
        /// <summary>
        /// Gets the toolbox chemicals whose name starts with the given text.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetByNameStartingWith(string name);
        /// <summary>
        /// Gets the toolbox chemicals whose name contains the given text.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetByNameContaining(string name);
        /// <summary>
        /// Gets the toolbox chemicals whose name ends with the given text.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetByNameEndsWith(string name);

        /// <summary>
        /// Retrives substances by identifiers in preset order and accross defined sources
        /// !! Chemicals can be duplicated, use the FindAll method to find all matches of the requested substance
        /// </summary>
        /// <param name="ids">The identifiers.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetGroupById(IEnumerable<IdRecord> ids, IEnumerable<ISubstanceSource> selectedSources);
        /// <summary>
        /// Retrives substances by cas numbers in preset order and accross defined sources
        /// !! Chemicals can be duplicated, use the FindAll method to find all matches of the requested substance
        /// </summary>
        /// <param name="cas">The cas.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetGroupByCas(IEnumerable<int> cas, IEnumerable<ISubstanceSource> selectedSources);
        /// <summary>
        /// Retrives substances by names in preset order and accross defined sources
        /// !! Chemicals can be duplicated, use the FindAll method to find all matches of the requested substance
        /// </summary>
        /// <param name="names">The names.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetGroupByName(IEnumerable<string> names, NameSearchType searchType, IEnumerable<ISubstanceSource> selectedSources);


        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetAll();
        /// <summary>
        /// Gets the by identifier.
        /// </summary>
        /// <param name="id">The i.</param>
        /// <returns></returns>
        RegisteredSubstance GetByID(Guid id);
        /// <summary>
        /// Gets all by identifier.
        /// </summary>
        /// <param name="ids">The toolboxids.</param>
        /// <returns></returns>
        IEnumerable<RegisteredSubstance> GetByIDs(IEnumerable<Guid> ids);
        /// <summary>
        /// Gets the internal to toolbox chem by data identifier.
        /// </summary>
        /// <param name="dataId">The data identifier.</param>
        /// <returns></returns>
        RegisteredSubstance GetByDataID(int dataId);
    }
}
