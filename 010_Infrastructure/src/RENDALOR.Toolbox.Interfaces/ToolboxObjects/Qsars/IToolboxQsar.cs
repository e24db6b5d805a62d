using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.DataContainers;
using RENDALOR.Toolbox.Interfaces.Predictions;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Domains;
using RENDALOR.UoM.Interfaces;
using Toolbox.Declarations;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects.Qsars;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
    /// <summary>
    /// Description of the QSAR qsaration method
    /// </summary>
    public interface IToolboxQsar : IToolboxObject, IDesignation
    {
        /// <summary>
        /// Target unit
        /// </summary>
        IUnitInfo Unit { get; }

        /// <summary>
        /// Scale of the values - that user will see
        /// </summary>
        IQualitativeFamily Scale { get; }

        /// <summary>
        /// List of predictor input dependencies
        /// </summary>
        IReadOnlyList<IDataDescriptor> PredictorDescriptors { get; }

        /// <summary>
        /// Response output information
        /// </summary>
        IDataDescriptor ResponseDescriptor { get; }

        /// <summary>
        /// List of domains
        /// </summary>
        IToolboxDomain Domain { get; }

        /// <summary>
        /// QuMrf, additional information on format established by the OECD
        /// </summary>
        IToolboxQmrf Qmrf { get; }


        IToolboxModelStatistics Statistics { get; }

        IToolboxQsarEndpoint EndpointInformation { get; }

        IToolboxQsarChemSetData GetTrainingSetData(IToolboxTask task);

        IToolboxQsarChemSetData GetTestSetData(IToolboxTask task);

        string AggreementInfo { get; }

        string ReportDisclaimer { get; }

        /// <summary>
        /// forceCache is passed through to the implementation along with the task.
        /// </summary>
        void PrepareChemicalsSets(IToolboxTask task, bool forceCache);

        /// <summary>
        /// Predicts the target
        /// </summary>
        /// <param name="target">Target of the prediction</param>
        /// <param name="confLevel">Confidence that each calculated side of the confidence interval will be larger than the target response</param>
        /// <returns>Prediction</returns>
        /// <remarks>
        /// for example confidence of 0.95 corresponds to checking that roughly 95 percent of the predictions will be smaller than observed validation targets
        /// </remarks>
        IToolboxQsarPrediction Predict(IWorkBasket target, double? confLevel = null);

        /// <summary>
        /// Calculates the response based an input chemical
        /// </summary>
        IScalarData Calculate(IWorkBasket target);

        /// <summary>
        /// Returns false if initial parameters are not appropriate
        /// </summary>
        /// <param name="chemical"></param>
        /// <returns></returns>
        /// <remarks>
        /// e.g. model is created only for COOH group - if there's no COOH then return false
        /// </remarks>
        bool IsRelevantToChemical(IWorkBasket chemical);

        /// <summary>
        /// The flag is exposed so callers can check it before calculating.
        /// </summary>
        bool SlowCalculations { get; }

    }
}
