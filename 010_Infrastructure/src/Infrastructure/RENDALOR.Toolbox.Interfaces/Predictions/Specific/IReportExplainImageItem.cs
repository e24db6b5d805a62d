/*
 * Report item that carries a prediction image and an optional width scale percentage.
 */
namespace RENDALOR.Toolbox.Interfaces.Predictions.Specific
{
    public interface IReportExplainImageItem : IReportExplainItem
    {
        float? WidthScalePercentage { get; }
        IToolboxPredictionImage Image { get; }
    }
}
