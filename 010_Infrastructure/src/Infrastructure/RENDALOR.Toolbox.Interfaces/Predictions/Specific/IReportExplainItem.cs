/*
 * Base report entry with a caption and a description, which the other report item kinds extend.
 */
namespace RENDALOR.Toolbox.Interfaces.Predictions.Specific
{
    public interface IReportExplainItem
    {
        string Caption { get; }
        string Description { get; }
    }
}
