namespace RENDALOR.Toolbox.Interfaces.Filters
{
	/// <summary>
	/// Common base of the chemicals and data filters.
	/// </summary>
	public interface IToolboxFilter
	{
	}

	/// <summary>
	/// Settings a chemicals filter interprets.
	/// </summary>
	public interface IChemicalsFilterSettings
	{
	}

	/// <summary>
	/// Settings a chemicals filter that checks additional data interprets.
	/// </summary>
	public interface IChemicalsFilterSettings_ByData
	{
	}

	/// <summary>
	/// Settings a data filter interprets.
	/// </summary>
	public interface IDataFilterSettings
	{
	}

	/// <summary>
	/// Settings a data filter that checks additional data interprets.
	/// </summary>
	public interface IDataFilterSettings_ByData
	{
	}
}
