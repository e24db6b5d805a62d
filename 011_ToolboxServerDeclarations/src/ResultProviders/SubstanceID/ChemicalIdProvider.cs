/*
 * Supplies additional chemical identifiers for registered substances as a tree node. Both the
 * static GetNames and GetResults resolve an IAdditionalChemicalIdentifiers service from the
 * container and dispose it after use. GetResults fetches identifiers for all result keys in one
 * call and pairs them back with the structures by position. GetCustomSortCriteria exposes the
 * names of the integer and string ids held in a ChemicalIdsResult, and Compare defers to
 * ResultProviderSortHelper.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using Toolbox.General;
using Toolbox.General.EndpointTree.SubstanceId;
using Toolbox.General.Substance.Id;


namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID
{
  ///<summary>
  ///Result provider for database names.
  ///</summary>
  public class ChemicalIdProvider: ResultProvider, ITreeNodeOtherChemicalIds
  {
    public static IDCollection GetNames(IDomainObjectSource objectSource, IStructure structure)
    {
      using (var iden = objectSource.Container.GetInstance<IAdditionalChemicalIdentifiers>())
      {
        // A structure that is not a RegisteredSubstance is passed on as null.
        return iden.GetIdentifiers(structure as RegisteredSubstance);
      }
    }

    #region ResultProvider implementation

    public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
    {
      return new TreeNodeOtherSubstanceIdsTransport(this, GetNodeStatistic(theList));
    }

    public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
    {
      // No count is computed for this node, so the transport node receives a null statistic.
      return null;
    }

    public override string Caption
    {
      get { return Resource1.TreeNodeAdditionalIds; }
    }

    public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
    {
      IDomainObjectSource source = task.DomainObjectSource;
      // Cast, unlike OfType, throws InvalidCastException if any key is not a RegisteredSubstance,
      // so every structure reaching this method must be registered.
      List<RegisteredSubstance> structs = results.Keys.Cast<RegisteredSubstance>().ToList();
      
      using (var iden = source.Container.GetInstance<IAdditionalChemicalIdentifiers>())
      {
        var ids=iden.GetIdentifiers(structs);
        // Zip pairs the identifier collections with the structures by index and stops at the
        // shorter sequence. The service must therefore return them in the order of structs; with
        // two structures, the first collection goes to the first structure.
        foreach (var pair in ids.Zip(structs, (a, b) => new { a, b }))
          results[pair.b].Add(new ChemicalIdsResult(pair.a));
      }
    }

    public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
    {
      return true;
    }

    #endregion

    public ChemicalIdProvider(ResultProvider parent)
      : base(parent)
    {
    }

    public override int Compare(UnitOfComparison a, UnitOfComparison b, DomainOfComparison domain)
    {
      return ResultProviderSortHelper.CompareChemicalIDs(this,a,b, domain);
    }

    /// <summary>
    /// Yields nothing for other result types or empty id sets. Integer id names come before string
    /// id names, and a null collection of either kind is skipped.
    /// </summary>
    public override IEnumerable<string> GetCustomSortCriteria(ToolboxResult result)
    {
      var chemRes = result as ChemicalIdsResult;
      if (chemRes != null && !chemRes.Ids.IsEmpty)
      {
        if (chemRes.Ids.IntegerIds != null)
          foreach (IntegerId id in chemRes.Ids.IntegerIds)
            yield return id.Name;
        if (chemRes.Ids.StringIds != null)
          foreach (StringId id in chemRes.Ids.StringIds)
            yield return id.Name;
      }
    }
  }
}
