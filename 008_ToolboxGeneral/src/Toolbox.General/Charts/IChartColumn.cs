/*
 * Declares a chart column with a category, a settable context id and a count.
 */
namespace Toolbox.General.Charts {
    public interface IChartColumn {
        int CategoryId { get; }

        int ContextId { get; set; }

        int GetCount { get; }
    }
}
