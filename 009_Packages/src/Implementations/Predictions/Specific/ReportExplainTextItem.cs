/*
 * Carries explanation text with its formatting flags and a signed relative size, all set through
 * the constructor. The text-only constructor gives plain, uncentered text with a relative size of
 * 0.
 */
using RENDALOR.Toolbox.Interfaces.Predictions.Specific;

namespace RENDALOR.Toolbox.Predictions.Specific
{
  /// <summary>
  /// Holds a piece of text aimed to be an explanation for a report section.
  /// </summary>
  public class ReportExplainTextItem : IReportExplainTextItem
  {
    public ReportExplainTextItem(string text, bool isCentered, bool isUnderlined, bool isBold, bool isItalic, sbyte relativeSize)
    {
      Text = text;
      IsCentered = isCentered;
      IsUnderlined = isUnderlined;
      IsBold = isBold;
      IsItalic = isItalic;
      RelativeSize = relativeSize;
    }

    public ReportExplainTextItem(string text) : this(text, false, false, false, false, 0)
    {
    }

    #region IReportExplainTextItem members
    public string Text { get; protected set; }

    /// <summary>
    /// IsCentered and RelativeSize are get-only, so unlike the other properties not even a subclass
    /// can change them after construction.
    /// </summary>
    public bool IsCentered { get; }

    public bool IsUnderlined { get; protected set; }

    public bool IsBold { get; protected set; }

    public bool IsItalic { get; protected set; }

    public sbyte RelativeSize { get; }
    #endregion

    #region IReportExplainItem members
    public string Caption { get; protected set; }

    public string Description { get; protected set; }
    #endregion
  }
}
