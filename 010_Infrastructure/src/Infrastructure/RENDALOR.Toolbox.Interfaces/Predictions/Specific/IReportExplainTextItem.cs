/*
 * Report text entry with centering, underline, bold and italic flags, plus a relative size held as
 * an sbyte, so it can be negative.
 */
namespace RENDALOR.Toolbox.Interfaces.Predictions.Specific
{
    public interface IReportExplainTextItem : IReportExplainItem
    {
        string Text { get; }
        bool IsCentered { get; }
        bool IsUnderlined { get; }
        bool IsBold { get; }
        bool IsItalic { get; }
        sbyte RelativeSize { get; }
    }
}
