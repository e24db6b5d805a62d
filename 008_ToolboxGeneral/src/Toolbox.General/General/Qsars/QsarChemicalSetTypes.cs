/*
 * Maps a QSAR chemical set type to its chemical list type or to its display text. Only the
 * training and test sets are handled, and every other value throws ArgumentOutOfRangeException.
 */
#region Namespaces

using System;
using Toolbox.General.ChemicalList;

#endregion

namespace Toolbox.General.Qsars
{
  public static class QsarChemicalSetTypeExtensions
  {
    public static ChemListType GetListType(this QsarChemicalSetType qsarChemSetType)
    {
      switch (qsarChemSetType)
      {
        case QsarChemicalSetType.TrainingSet:
          return ChemListType.TrainingSet;
        case QsarChemicalSetType.TestSet:
          return ChemListType.TestSet;
        default:
          // Also thrown for undefined values cast from integers.
          throw new ArgumentOutOfRangeException();
      }
    }

    public static string ToText(this QsarChemicalSetType qsarChemSetType)
    {
      switch (qsarChemSetType)
      {
        case QsarChemicalSetType.TrainingSet:
          return "Training set";
        case QsarChemicalSetType.TestSet:
          return "Test set";
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
