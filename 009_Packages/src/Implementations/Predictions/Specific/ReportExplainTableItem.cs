/*
 * Holds a report table as rows of explanation items, along with header row and column counts and
 * merged regions given as rectangles. Cell reads by row and column and returns null for a row past
 * the last one or a column past the end of a short row. Rows therefore need not all reach the
 * column count.
 */
using RENDALOR.Toolbox.Interfaces.Predictions.Specific;
using System;
using System.Collections.Generic;
using System.Windows;

namespace RENDALOR.Toolbox.Predictions.Specific
{
  public class ReportExplainTableItem : IReportTable
  {
    private readonly int _columnCount;
    private readonly List<List<IReportExplainItem>> _rows;

    public ReportExplainTableItem(int headerRowsCount, int headerColumnCount, int columnCount,
                                  List<List<IReportExplainItem>> rows,
                                  List<Rect> merges = null)
    {
      _columnCount = columnCount;
      HeaderRowsCount = headerRowsCount;
      HeaderColumnsCount = headerColumnCount;
      _rows = rows;
      // A null merge list is replaced by an empty list, so MergedRegions is never null.
      MergedRegions = merges ?? new List<Rect>();
    }

    #region IReportTable members
    public List<int> SuggestedWidths { get; set; }

    /// <summary>
    /// This is implemented explicitly, so the column count is visible only through IReportTable and
    /// not on the class itself.
    /// </summary>
    int IReportTable.ColumnCount => _columnCount;

    public int RowCount => _rows.Count;

    public int HeaderRowsCount { get; }

    public int HeaderColumnsCount { get; }

    public List<Rect> MergedRegions { get; }

    public IReportExplainItem Cell(int rowIndex, int columnIndex)
    {

      if (RowCount <= rowIndex && _columnCount <= columnIndex)
        throw new ArgumentException($"Cell index out of bounds (rowIndex = {rowIndex}/columnIndex={columnIndex}) table rowCount= {RowCount}/ colCount={_columnCount}");

      if (_rows.Count <= rowIndex)
        return null;

      var cells = _rows[rowIndex];

      return cells.Count <= columnIndex ? null : cells[columnIndex];
    }
    #endregion

    #region IReportExplainItem members
    public string Caption { get; set; }
    public string Description { get; set; }
    #endregion
  }
}
