namespace Toolbox.General.Charts
{
    /// <summary>
    /// Provider of the algorithm for plotting data descriptors.
    /// </summary>
    public interface IChartBuilder
    {
        /// <summary>
        /// Builds the chart described by the parameter.
        /// </summary>
        /// <param name="descr"></param>
        /// <returns></returns>
        IAbstractChart CreateChart(IChartDescriptor descr);
    }
}
