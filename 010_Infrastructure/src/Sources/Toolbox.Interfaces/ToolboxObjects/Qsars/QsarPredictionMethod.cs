/*
 * QSAR prediction method: an equation or a URL link.
 */
namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
    public enum QsarPredictionMethod
    {
        Equation,
        UrlLink
    }
}
