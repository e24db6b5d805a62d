/*
 * Derives molecular formulas for structures as a substance identification tree node. GetResults
 * parses each structure's RSmiles string into a molecular graph and computes the formula from that
 * graph. Any exception along the way becomes a placeholder result that carries the error message
 * instead. Each structure in results therefore gets exactly one result appended, and the node
 * reports no statistic.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Math.Base;
using RENDALOR.MolGraph.Extensions;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using Toolbox.General;
using Toolbox.General.EndpointTree.SubstanceId;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID
{
  ///<summary>
  ///Result provider for molecular formula.
  ///</summary>
  public class MolecularFormulaResultProvider : ResultProvider, ITreeNodeMolecularFormula
  {
    #region ResultProvider implementation

    public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
    {
      return new TreeNodeMolFormulaTransport(this, GetNodeStatistic(theList));
    }

    public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
    {
      return null;
    }

    public override string Caption
    {
      get { return Resource1.TreeNodeCategory_SubstanceId_MolFormula; }
    }

    public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
    {
      foreach (IStructure structure in results.Keys)
      {
        ToolboxResult res;
        try
        {
          // A new parser is created for each structure.
          var smilesParser = new SmilesParser();
          // The cast assumes every structure is an ITypedChemical; if one is not, the
          // InvalidCastException is caught below just like a parse failure.
          var graph= smilesParser.ParseMolecule(((ITypedChemical)structure).RSmiles);
          res = new MolFormulaResult(graph.MolecularFormula());
        }
        catch (Exception e)
        {
          // The failed calculation is recorded as a string-typed CalcDummyResult with the
          // exception message in ResultHint, so one bad structure does not stop the rest of the
          // loop.
          res = new CalcDummyResult(CalculationType.String){ResultHint=e.Message};
        }
        results[structure].Add(res);
      }
    }

    public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
    {
      return true;
    }

    #endregion

    public MolecularFormulaResultProvider(ResultProvider parent)
      : base(parent)
    {
    }
  }
}
