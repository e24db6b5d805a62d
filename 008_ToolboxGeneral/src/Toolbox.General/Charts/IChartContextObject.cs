/*
 * Declares an object that a chart identifies by a settable integer context id.
 */
namespace Toolbox.General.Charts {
    public interface IChartContextObject {
        int ContextId { get; set; }
    }
}
