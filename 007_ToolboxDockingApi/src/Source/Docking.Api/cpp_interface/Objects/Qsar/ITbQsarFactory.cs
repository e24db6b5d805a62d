using System.Collections.Generic;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Units;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects.Qsar
{
    /// <summary>
    /// Toolbox.objects.calculator.qsar.QsarFactory implementations are marked as Toolbox.objects.calculator.qsar.Qsars in XML.
    /// </summary>
    public interface ITbQsarFactory : ITbObjectFactory
    {
        /// <summary>
        /// A QSAR also acts as an ITbCalculator, so it declares a result scale just like calculator
        /// factories.
        /// </summary>
        TbScale ScaleDeclaration { get; }

        IReadOnlyList <QsarDescriptorInfo> XDescriptors { get; }

        IReadOnlyList <string> EndpointLocation { get; }

        TbQsarStatistics Statistics { get; }

        TbMetadata Metadata { get; }

        string AgreementInfo { get; }

        /// <summary>
        ///Text to be inserted into QMRF (taken from QMRF section 5.2).
        ///    (See also description at the QMRF ontology web site)
        /// </summary>
        string ReportDisclaimer { get; }

        /// <summary>
        /// Training and test sets take a work task, so loading them can report progress and be
        /// cancelled.
        /// </summary>
        IReadOnlyList<ChemicalWithData> TrainingSet(ITbWorkTask task);

        IReadOnlyList<ChemicalWithData> GetTestSet(ITbWorkTask task);

        string QmrfLocation { get; }

        /// <summary>
        /// Provides Qsar instance to be used as Toolbox.objects.calculator.Calculator inside Workflow evaluation.
        /// </summary>
        /// <returns>Toolbox.objects.calculator.qsar.Qsar instance.</returns>
        ITbQsar GetQsar(ITbWorkTask task);
        /// <summary>
        /// Test bits with &amp;, e.g. (QsarFlags &amp; QsarFlags.SlowCalculation) != 0.
        /// </summary>
        QsarFlags QsarFlags { get; }
    }
}
