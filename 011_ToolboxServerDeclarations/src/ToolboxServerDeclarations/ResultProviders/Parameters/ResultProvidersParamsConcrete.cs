/*
 * Defines the parameter tree nodes. Three result-less category roots (general, 3D and 2D) sit
 * alongside calculator-backed leaves that read each structure's results from a structure list.
 * Every node converts to a transport node that carries a NodeStatistic from
 * GetContainedResultsStatistic for the requested list. The roots pass true to that call and the
 * leaves pass false. The shared leaf base supplies the caption, dependencies, results,
 * explanations and sort order for one calculator.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using Toolbox.General;
using Toolbox.General.Objects;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Parameters;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Parameters {
	/// <summary>
	/// A calculator leaf under the 3D branch; it differs from the 2D leaf only in the transport
	/// type and interface it uses.
	/// </summary>
	public class CalculatorResultProvider3D : CalculatorResultProvider, ITreeNodeParameterConcrete3D {
		public CalculatorResultProvider3D( global::Toolbox.General.Objects.IToolboxCalculatorInfo calc, ResultProvider parent )
				: base( calc, parent ) { }
		public override TreeNodeTransportAbstract ToTransportNode( AbstractListContainer theList,
				TreeNodeTransporter nodeTransporter ) {
			// The statistic is recomputed on each call for the given list, so the same node
			// reports different counts for different lists.
			return new TreeNodeParameterConcrete3DTransport( this, GetNodeStatistic( theList ), CalculatorInfo );
		}
		public override NodeStatistic GetNodeStatistic( AbstractListContainer forList ) {
			return GetContainedResultsStatistic( forList, false );
		}
	}
	public class CalculatorResultProvider2D : CalculatorResultProvider, ITreeNodeParameterConcrete2D {
		public CalculatorResultProvider2D( global::Toolbox.General.Objects.IToolboxCalculatorInfo calc, ResultProvider parent )
				: base( calc, parent ) { }
		public override TreeNodeTransportAbstract ToTransportNode( AbstractListContainer theList,
				TreeNodeTransporter nodeTransporter ) {
			return new TreeNodeParameterConcrete2DTransport( this, GetNodeStatistic( theList ), CalculatorInfo );
		}
		public override NodeStatistic GetNodeStatistic( AbstractListContainer forList ) {
			return GetContainedResultsStatistic( forList, false );
		}
	}
	public class TreeNodeParametersRoot : NoResultProvider, ITreeNodeParameter {
		public TreeNodeParametersRoot( ResultProvider parent ) : base( parent ) { }
		public override TreeNodeTransportAbstract ToTransportNode( AbstractListContainer theList,
				TreeNodeTransporter nodeTransporter ) {
			return new TreeNodeParametersRootTransport( this, GetNodeStatistic( theList ) );
		}
		public override NodeStatistic GetNodeStatistic( AbstractListContainer forList ) {
			// Passes true, like the other result-less category nodes; the calculator leaves pass
			// false.
			return GetContainedResultsStatistic( forList, true );
		}

		public override string Caption {
			// The general root takes its caption from a constant, while the 3D and 2D roots read
			// theirs from resources.
			get { return ToolboxConsts.TreeNodeCategoryParameters; }
		}
	}
	public class TreeNodeParametersRoot3D : NoResultProvider, ITreeNodeParameter3D {
		public TreeNodeParametersRoot3D( ResultProvider parent ) : base( parent ) { }
		public override string Caption {
			get { return global::Toolbox.General.Resource1.TreeNodeCategory_Parameters3D; }
		}
		
		public override TreeNodeTransportAbstract ToTransportNode( AbstractListContainer theList,
				TreeNodeTransporter nodeTransporter ) {
			return new TreeNodeParameters3DTransport( this, GetNodeStatistic( theList ) );
		}
		public override NodeStatistic GetNodeStatistic( AbstractListContainer forList ) {
			return GetContainedResultsStatistic( forList, true );
		}
		/// <summary>
		/// Turned off for the 3D root; the general parameters root keeps the base behaviour.
		/// </summary>
		protected override bool CheckChildRemove {
			get { return false; }
		}
	}
	public class TreeNodeParametersRoot2D : NoResultProvider, ITreeNodeParameter2D {
		public TreeNodeParametersRoot2D( ResultProvider parent ) : base( parent ) { }
		public override TreeNodeTransportAbstract ToTransportNode( AbstractListContainer theList,
				TreeNodeTransporter nodeTransporter ) {
			return new TreeNodeParameters2DTransport( this, GetNodeStatistic( theList ) );
		}
		public override NodeStatistic GetNodeStatistic( AbstractListContainer forList ) {
			return GetContainedResultsStatistic( forList, true );
		}
		public override string Caption {
			get { return global::Toolbox.General.Resource1.TreeNodeCategory_Parameters2D; }
		}
		/// <summary>
		/// Turned off as in the 3D root.
		/// </summary>
		protected override bool CheckChildRemove {
			get { return false; }
		}
	}
	public abstract class CalculatorResultProvider : ResultProvider, ITreeNodeParameter {
		/// <summary>
		/// A single shared instance marks every structure that has no stored result, so all such
		/// entries reference the same object.
		/// </summary>
		static readonly CalcDummyResult NotCalcDummyResult = new CalcDummyResult( CalculationType.DummyNotCalculated );
		public IToolboxCalculatorInfo CalculatorInfo { get; private set; }
		protected CalculatorResultProvider( IToolboxCalculatorInfo calc, ResultProvider parent ) : base( parent ) {
			CalculatorInfo = calc;
		}
		public override string Caption {
			get {
				return CalculatorInfo.Caption;
			}
		}
		public override IEnumerable<IToolboxObjectInfo> DependOnObjects {
			get {
				// The base dependencies come first and the calculator is appended last, so
				// dependency checks also see this node's calculator.
				foreach( IToolboxObjectInfo obj in base.DependOnObjects ) {
					yield return obj;
				}
				yield return CalculatorInfo;
			}
		}

		/// <summary>
		/// Fills the caller's lists in place. Only structures already present as keys are visited,
		/// and each key must map to a non-null list because results are appended to it directly.
		/// </summary>
		public override void GetResults( IDomainTask task, StructureList chemList, bool aggregated, IDictionary<RENDALOR.Toolbox.Interfaces.Chemicals.IStructure, List<ToolboxResult>> results ) {
			foreach( RENDALOR.Toolbox.Interfaces.Chemicals.IStructure chem in results.Keys ) {
				List<ToolboxResult> list;
				// For example, if chemList holds two results for structure A and none for B, A's
				// list gains both and B's list gains the dummy marker.
				if( chemList.GetResults( this, chem, out list ) ) {
					results[chem].AddRange( list );
				} else {
					results[chem].Add( NotCalcDummyResult );
				}
			}
		}
		public override bool CanWorkDirectly( RENDALOR.Toolbox.Interfaces.Chemicals.IStructure structure, IDomainTask myTask ) {
			// Looks up the domain calculator by the calculator's Guid in the task's object source
			// and lets it decide for this structure.
			IDomainToolboxCalculator calcDo =
				myTask.DomainObjectSource.GetObject<IDomainToolboxCalculator>( CalculatorInfo.Guid );
			return calcDo.CanWorkDirectly( structure );
		}
		public override void GetExplainableResults( List<ServerExplainableResult> expResult, RENDALOR.Toolbox.Interfaces.Chemicals.IStructure chemical, StructureList chemHolderList,
													StructureList dataHolderList, StructureList orphanListRoot, bool aggregated, IDomainTask objectSource ) {

			List<ToolboxResult> resultList;
			// Results are read from dataHolderList, but each explainable entry refers to
			// chemHolderList. A missing or empty result list adds nothing.
			if ( dataHolderList.GetResults( this, chemical, out resultList ) == false ||
				 resultList.Count == 0 ) {
				return;
			}

			foreach ( ToolboxResult res in resultList ) {
				// A formatter is requested for each result, and the resulting text fills both text
				// arguments of the explainable entry.
				string stres =
						res.GetText( chemical, this, objectSource.GetResultFormatter( null, true, int.MaxValue, true, false ) );
				expResult.Add( new ServerExplainableResult( this, chemical, chemHolderList,
															stres, stres, CalculatorInfo.ResultsExplainer, CalculatorInfo ) );
			}
		}

		public override int Compare( UnitOfComparison a, UnitOfComparison b, DomainOfComparison domain ) {
			// Ordering is delegated to the scalar comparison helper, with this provider passed as
			// the data source.
			return ResultProviderSortHelper.CompareScalarData( this, a, b, domain );
		}
	}
}
