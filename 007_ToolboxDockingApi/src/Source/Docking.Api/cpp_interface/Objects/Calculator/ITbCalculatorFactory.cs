using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Units;

namespace Toolbox.Docking.Api.Objects.Calculator
{
    /// <summary>
    /// Calculator Factory calculate data eg. Lg.
    /// </summary>
    /*
    * Conversion between java and c++ getScaleName() in JAVA and  ScaleUnit() in C++.
    * Conversion between java and c++ getDataFormat() in JAVA and  getDataClassValue() in C++.
    */
    public interface ITbCalculatorFactory : ITbObjectFactory
    {
        /// <summary>
        /// Scale declared for the results of calculators from this factory; ITbQsarFactory declares
        /// its own.
        /// </summary>
        TbScale ScaleDeclaration { get; }

        CalculatorFlags CalculatorFlags { get; }

        /// <summary>
        /// Used to create ResultType object.
        ///        [this method can be called only after full initialization]
        /// </summary>
        /// <returns>Instance of Calculator</returns>
        ITbCalculator GetCalculator(ITbWorkTask task);
    }

}
