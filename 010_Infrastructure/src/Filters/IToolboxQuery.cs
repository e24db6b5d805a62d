using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Domains.Build;

namespace RENDALOR.Toolbox.Interfaces.Filters
{
	/// <summary>
	/// Query evaluated on a target together with its products.
	/// </summary>
	public interface IToolboxAggregatedQuery : IToolboxQuery, IDomainProducer
	{
		/// <summary>
		/// Like PassQuery, but also takes the products, labelled by productName.
		/// </summary>
		bool PassAggregated(IWorkBasket target, IReadOnlyList<IWorkBasket> products, string productName,
			List<string> report = null, bool detailedReport = false);
	}

	/// <summary>
	/// Query deciding whether a target passes.
	/// </summary>
	public interface IToolboxQuery : IDomainProducer
	{
		/// <summary>
		/// report collects explanation lines when one is given. detailedReport asks for more of
		/// them.
		/// </summary>
		bool PassQuery(IWorkBasket target, List<string> report = null, bool detailedReport = false);

		IEnumerable<string> Requirements(bool strippedDown);

		IEnumerable<IToolboxQuery> MultiplyQuery();
	}

	/// <summary>
	/// Creates new query instances.
	/// </summary>
	public interface IToolboxQueryFactory
	{
		IToolboxQuery GetNewQuery(object options, string smiles);
	}
}
