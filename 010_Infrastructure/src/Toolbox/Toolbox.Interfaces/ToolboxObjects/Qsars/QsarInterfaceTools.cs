/*
 * Tells QSAR kinds apart: a wrapper reports its kind through its flags, and any other QSAR through
 * the interface it implements. Also checks whether a QSAR's chemical-set data are ready, asking
 * the QSAR once to prepare them when they are not.
 */
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
  public static class QsarInterfaceTools
  {
    public static bool IsExportable(this IToolboxQsar qsar)
    {
      var wrap =  qsar as IToolboxQsarWrapper;
      return  wrap != null? wrap.IsExportableQsar : qsar is IToolboxExportableQsar;
    }

    public static bool IsRegression(this IToolboxQsar qsar)
    {
      var wrap = qsar as IToolboxQsarWrapper;
      return wrap != null ? wrap.IsRegressionQsar : qsar is IToolboxRegressionQsar;
    }

    public static bool IsEquation(this IToolboxQsar qsar)
    {
      var wrap = qsar as IToolboxQsarWrapper;
      return wrap != null ? wrap.IsEquationQsar : qsar is IToolboxEquationQsar;
    }

    public static bool IsQsarSetInitialized(IToolboxQsarChemSetData qsarSet)
    {
      // A null set, or one lacking the chemical set or the descriptor data, counts as not
      // initialized.
      return qsarSet?.ChemicalSet != null && qsarSet.ChemSetDescriptorsData != null;
    }

    /// <summary>
    /// Preparation is attempted at most once; the same qsarSet object is checked again afterwards,
    /// so false means preparation did not fill it.
    /// </summary>
    public static bool CheckQsarChemSetData(IToolboxQsarChemSetData qsarSet, IToolboxQsar qsar, IToolboxTask task)
    {
      if (!IsQsarSetInitialized(qsarSet))
      {
        qsar.PrepareChemicalsSets(task, false);
      }

      return IsQsarSetInitialized(qsarSet);
    }
  }
}
