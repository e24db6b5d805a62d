/*
 * Supplies CAS numbers for structures as a substance identification tree node. GetCas reads the
 * number from structures that implement ICasRegistred and falls back to CasNumber.NoCas for all
 * others. GetNodeStatistic counts how many structures in a StructureList have a number other than
 * NoCas. GetResults appends one CasResult per structure, and sorting is handed to
 * ResultProviderSortHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Math.Base;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using Toolbox.General;
using Toolbox.General.ChemId;
using Toolbox.General.EndpointTree.SubstanceId;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID
{
  ///<summary>
  ///Result provider for substance cas numbers
  ///</summary>
  public class CasResultProvider : ResultProvider, ITreeNodeCasNumber
  {
    public static RENDALOR.Tools.IDNumbers.CasNumber GetCas(IStructure structure)
    {
      var reg = structure as ICasRegistred;
      // A null structure, or one without ICasRegistred, gives NoCas because the as-cast yields
      // null.
      return (reg != null) ? reg.Cas : RENDALOR.Tools.IDNumbers.CasNumber.NoCas;
    }

    #region ResultProvider implementation

    public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
    {
      return new TreeNodeCasTransport(this, GetNodeStatistic(theList));
    }

    public override NodeStatistic GetNodeStatistic(AbstractListContainer theList)
    {
      var list = theList as StructureList;
      // Lists that are not a StructureList get no statistic at all.
      if (list == null)
        return null;

      // Both sides are compared as int. For example, a list of three structures in which one lacks
      // a CAS number gives a count of 2.
      int numData = list.Count(c=> (int) GetCas(c) != (int) RENDALOR.Tools.IDNumbers.CasNumber.NoCas);
      return new ChemicalCountStatistics(numData);
    }

    public override string Caption
    {
      get { return Resource1.TreeNodeCategory_SubstanceId_CasNumber; }
    }

    public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
    {
      // Each key in results gets exactly one CasResult appended, holding the number as an int;
      // chemList and aggregated are not read.
      foreach (IStructure structure in results.Keys)
        results[structure].Add(new CasResult((int)GetCas(structure)));
    }

    public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
    {
      return true;
    }
    #endregion

    public CasResultProvider(ResultProvider parent)
      : base(parent)
    {
    }

    public override int Compare(UnitOfComparison a, UnitOfComparison b, DomainOfComparison domain)
    {
      return ResultProviderSortHelper.ComapreCAS(this, a, b, domain);
    }
  }
}
