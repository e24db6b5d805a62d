/*
 * Reports composition counts for substances as a tree node. GetResults appends exactly one result
 * per structure. A multi-constituent substance yields its numbers of constituents, additives and
 * impurities, and one without a Composition yields zeros. Any other structure gets the static
 * CompositionInfoResultNoComposition.StaticNoComposition instance. GetExplainableResults adds one
 * explanation entry identified by a fixed key string, and the node reports no statistic.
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
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.CompositionInfoResults;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using Toolbox.General;
using Toolbox.General.EndpointTree.SubstanceId;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID
{
  ///<summary>
  ///Provides <see cref="CompositionInfoResult"/> for a <see cref="MultiConstituentSubstance"/>
  ///</summary>
  public class CompositionInfoProvider: ResultProvider, ITreeNodeCompositionInfo 
  {

    public CompositionInfoProvider(ResultProvider parent)
      : base(parent)
    {
    }

    public override string Caption
    {
      get { return Resource1.TreeNodeCategory_Substance_Composition; }
    }

    public override void GetResults(IDomainTask task, StructureList chemList, bool aggregated, IDictionary<IStructure, List<ToolboxResult>> results)
    {
      foreach (IStructure structure in results.Keys)
      {
        var chemical = structure as MultiConstituentSubstance;
        if (chemical != null)
        {
          if (chemical.Composition != null)
            results[structure].Add(new CompositionInfoResult((ushort)chemical.Composition.Constituents.Count, (ushort)chemical.Composition.Additives.Count, (ushort)chemical.Composition.Impurities.Count));
          else
            results[structure].Add(new CompositionInfoResult(0, 0, 0));
        }
        else
        {
          results[structure].Add(CompositionInfoResultNoComposition.StaticNoComposition);
        }
      }
    }

    public override bool CanWorkDirectly(IStructure structure, IDomainTask myTask)
    {
      return true;
    }

    public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
    {
      return new TreeNodeCompositionTransport(this, GetNodeStatistic(theList));
    }

    public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
    {
      return null;
    }
		
		public override void GetExplainableResults(List<ServerExplainableResult> expResult, RENDALOR.Toolbox.Interfaces.Chemicals.IStructure chemical, StructureList chemHolderList,
			StructureList dataHolderList, StructureList orphanListRoot, bool aggregated, IDomainTask objectSource)
		{
			// Empty strings fill both text arguments, and the fixed key string selects the
			// explanation. The aggregated, dataHolderList and orphanListRoot arguments are not
			// used.
			ServerExplainableResult infoRes = new ServerExplainableResult(this, chemical, chemHolderList, "", "", "EXPLAIN-SUBSTANCEINFO-C384AC14-C073-45F1-AD45-171CF652B263", null);
			expResult.Add(infoRes);

		}

  }
}
