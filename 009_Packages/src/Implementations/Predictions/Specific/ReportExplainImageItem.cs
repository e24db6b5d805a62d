/*
 * Wraps a prediction image for a report explanation, with an optional width scale. The
 * one-argument constructor chains to the other with a null scale. Caption and Description have
 * protected setters, so only subclasses can set them and they stay null otherwise.
 */
using RENDALOR.Toolbox.Interfaces.Predictions;
using RENDALOR.Toolbox.Interfaces.Predictions.Specific;

namespace RENDALOR.Toolbox.Predictions.Specific
{
  public class ReportExplainImageItem : IReportExplainImageItem
  {
    public ReportExplainImageItem(IToolboxPredictionImage image, float? widthScalePercentage)
    {
      Image = image;
      WidthScalePercentage = widthScalePercentage;
    }

    public ReportExplainImageItem(IToolboxPredictionImage image) : this(image, null)
    {
    }

    #region IReportExplainImageItem members
    public float? WidthScalePercentage { get; set; }

    public IToolboxPredictionImage Image { get; set; }

    public string Caption { get; protected set; }

    public string Description { get; protected set; }
    #endregion
  }
}
