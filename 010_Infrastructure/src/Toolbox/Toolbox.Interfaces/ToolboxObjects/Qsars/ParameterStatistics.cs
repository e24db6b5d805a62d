/*
 * Immutable per-parameter statistics of a QSAR model: caption, coefficient, optional coefficient
 * range, optional significance flag and the covariation text.
 */
using System;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
  public class ParameterStatistics
  {
    /// <summary>
    /// A null range or significance means that value is not available.
    /// </summary>
    public ParameterStatistics(string caption, double coefficient, double? coefficientRange, bool? isSignificant, string maxCovaration)
    {
      Caption = caption;
      Coefficient = coefficient;
      CoefficientRange = coefficientRange;
      IsSignificant = isSignificant;
      MaxCovaration = maxCovaration;
    }

    public string Caption { get; }
    public double Coefficient { get; }
    public Double? CoefficientRange { get; }
    public bool? IsSignificant { get; }
    public string MaxCovaration { get; }
  }
}
