/*
 * Models a profiling category node that holds no results itself and is keyed by an EnCategoryType.
 * That type sets the node's caption and travels with its transport node. Cloning copies the
 * category type and places the copy under a new parent, while the base copy constructor handles
 * the rest.
 */
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Helpers;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using Toolbox.General.EndpointTree.Profiling;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Profiling;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Profiling {
	public class ProfilerTypeResultProvide : NoResultProvider, ITreeNodeProfileType, ICloneableProvider {
		readonly EnCategoryType _profType;
		public ProfilerTypeResultProvide( ResultProvider parent, EnCategoryType profType ) : base( parent ) {
			_profType = profType;
		}
		protected ProfilerTypeResultProvide( ProfilerTypeResultProvide copyFrom, ResultProvider parent ) : base( copyFrom, parent ) {
			_profType = copyFrom._profType;
		}
		/// <summary>
		/// Virtual so subclasses can return their own type; this class creates a plain
		/// ProfilerTypeResultProvide.
		/// </summary>
		public virtual ResultProvider Clone( ResultProvider toParent ) {
			return new ProfilerTypeResultProvide( this, toParent );
		}
		public override TreeNodeTransportAbstract ToTransportNode( AbstractListContainer theList,
				TreeNodeTransporter nodeTransporter ) {
			return new TreeNodeProfilerTypeTransport( this, GetNodeStatistic( theList ), _profType );
		}
		public override NodeStatistic GetNodeStatistic( AbstractListContainer forList ) {
			// Passes true, as the result-less parameter roots do.
			return GetContainedResultsStatistic( forList, true );
		}
		public override string Caption {
			get {
				// The caption is derived from the category type, so nodes with the same type show
				// the same text.
				return EnCategoryHelper.AsString( _profType );
			}
		}
	}
}
