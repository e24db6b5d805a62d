/*
 * Report table sized by row and column counts, with header row and column counts, merged regions
 * as System.Windows Rect values and suggested widths.
 */
using System.Collections.Generic;
using System.Windows;

namespace RENDALOR.Toolbox.Interfaces.Predictions.Specific
{
    public interface IReportTable : IReportExplainItem
    {
        int ColumnCount { get; }
        int RowCount { get; }
        int HeaderRowsCount { get; }
        int HeaderColumnsCount { get; }
        List<Rect> MergedRegions { get; }
        List<int> SuggestedWidths { get; }
        /// <summary>
        /// A cell is returned as a general report item, so it can be any report item kind.
        /// </summary>
        IReportExplainItem Cell(int rowIndex, int columnIndex);
    }
}
