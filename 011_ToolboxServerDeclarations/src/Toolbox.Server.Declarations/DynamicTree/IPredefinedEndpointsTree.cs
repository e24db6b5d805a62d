/*
 * Exposes four fixed roots of a predefined endpoint tree (non-data, data, substance IDs and
 * parameters) and lets calculators be registered or unregistered at run time. Both of those calls
 * return a CalculatorResultProvider.
 */
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Parameters;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders.SubstanceID;

namespace RENDALOR.Toolbox.Server.Declarations.DynamicTree
{
    using global::Toolbox.General.Objects;

    public interface IPredefinedEndpointsTree
    {
        NonDataMasterRoot NonDataMasterRoot { get; }

        DataMasterRoot DataMasterRoot { get; }

        TreeNodeRootSubstanceId SubstanceIdsRoot { get; }

        TreeNodeParametersRoot ParametersRoot { get; }

        CalculatorResultProvider RegisterNewCalculator(IToolboxCalculatorInfo newCalc);

        CalculatorResultProvider UnRegisterCalculator(IToolboxCalculatorInfo delCalc);
    }





}
