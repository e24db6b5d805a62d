/*
 * A single type covering regression, equation and exportable QSARs, with flags telling which of
 * these kinds apply and whether the QSAR is editable.
 */
namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
    public interface IToolboxQsarWrapper : IToolboxRegressionQsar, IToolboxExportableQsar
    {
        bool IsRegressionQsar { get; }

        bool IsExportableQsar { get; }

        bool IsEquationQsar { get; }

        bool IsEditableQsar { get; }
    }
}
