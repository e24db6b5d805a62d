using System;

namespace Toolbox.General.Objects.Qsars
{
    /// <summary>
    /// Interface representing one QMRF for a a model
    /// </summary>
    public interface IToolboxQmrfData : IToolboxQmrf
    {
        #region General and Identification Information

        /// <summary>
        /// Other models / submodels on the basis of the same data.
        /// </summary>
        string OtherRelatedModels { get; }

        #endregion

        #region General Information

        /// <summary>
        /// The name of the model if available, otherwise the file name and the version of the applied algorithm.
        /// </summary>
        string SoftwareNameVersion { get; }

        /// <summary>
        /// Date when the QMRF is recorded.
        /// </summary>
        DateTime QmrfDate { get; }


        /// <summary>
        /// Informal
        /// </summary>
        string QmrfAuthorsNamesContacts { get; }

        /// <summary>
        /// Document modification history, if any.
        /// </summary>
        string QmrfUpdates { get; }

        /// <summary>
        /// Dates of updates.
        /// </summary>
        string DateOfQmrfUpdates { get; }

        /// <summary>
        /// Informal
        /// </summary>
        string ModelDevelopersNamesContacts { get; }

        /// <summary>
        /// Informal
        /// </summary>
        string ModelYearOfReleaseOrPublication { get; }

        /// <summary>
        /// Informal
        /// </summary>
        string ModelReferencesToPapersAndSoftware { get; }

        /// <summary>
        /// Informal
        /// </summary>
        string ModelInformationAvailability { get; }

        /// <summary>
        /// If the same model/algorithm was applied for modelling another endpoint by the same authors, please mention it, and please mention also which other endpoints are modelled by the same approach.
        /// </summary>
        string AnotherQmrfForTheSameModel { get; }

        #endregion

        #region Definition of the endpoint

        /// <summary>
        /// Species for which the endpoint is modelled, especially if the model was developed for a specific species, or if the experimental data for modelling are available for a specific species only. In particular, it is of interest whether the model was developed for human (Homo Sapiens) or another species.
        /// </summary>
        string EndpointSpecies { get; }

        /// <summary>
        /// Name of the endpoint.
        /// </summary>
        string Endpoint { get; }

        /// <summary>
        /// Description.
        /// </summary>
        string EndpointComment { get; }

        /// <summary>
        /// Units in which the response variable is expressed. Mention that the response variable is expressed in log or ln units.
        /// </summary>
        string EndpointUnits { get; }

        /// <summary>
        /// If the response is expressed in logarithmic units, please recall if the dependent variable is log symmetrised (if not, specify the used transformation).
        /// </summary>
        string DependentVariable { get; }

        /// <summary>
        /// General experimental protocol that was used for determining the values of the modelled endpoint.
        /// </summary>
        string ExperimentalProtocol { get; }

        /// <summary>
        /// Please indicate if the quality of the response variable was evaluated and to what degree its accuracy is known. This information is also important to allow for putting the model and its predictions into a proper context. [If the response variable shows high variance, the models built on it should not be claimed to be of high accuracy.]
        /// </summary>
        string EndpointDataQualityAndVariability { get; }


        #endregion

        #region Definition of the algorithm

        /// <summary>
        /// Algorithm type (OECD Principle 2): Please specify the algorithm used for developing the model (e.g. regression, classification, read-across, grouping, etc.).
        /// </summary>
        string Type { get; }

        /// <summary>
        /// This item is extremely important for rendering the model reproducible, particularly in cases when software tools are not distributed together with the model, and also to make the understanding of the model easier. 
        /// </summary>
        string AlgorithmDescription { get; }

        /// <summary>
        /// The type of information used for the model, e.g. experimental properties of substances, presence of chemical fragments etc. Please parse the answer into the following categories: (a) theoretical molecular descriptors, (b) chemical substructures (e.g. fragments and fingerprints), (c) physicochemical properties, (d) experimental properties, (e) biological properties (e.g. experimental results from in vitro bioassays), (f) biomolecular properties (e.g. Michaelis-Menten parameters for enzyme binding), (g) cellular properties (e.g. cell line responses), (h) toxicity properties for another organism (e.g. toxicity for mouse when the response is toxicity for rat), (i) others (please specify).
        /// </summary>
        string Descriptors { get; }

        /// <summary>
        /// If applicable, please describe the methodology used for the descriptor selection (variable selection)
        /// </summary>
        string DescriptorSelection { get; }

        /// <summary>
        /// Specify how the descriptors were calculated, including software used. If the software is a custom made code, it must be described in sufficient detail that it can be reproduced. In case of a commercially available software it is sufficient to specify the software used and the version.
        /// </summary>
        string DescriptorGenerationAlgorithm { get; }

        /// <summary>
        /// Name and version of the software used for calculation of the descriptors used in the model.
        /// </summary>
        string DescriptorGenerationSoftwareNameVersion { get; }

        #endregion

        #region Applicability Domain

        /// <summary>
        /// Please provide a general description of the methodology used for defining the applicability domain of the model.
        /// </summary>
        string ApplicabilityDomainDescription { get; }

        /// <summary>
        /// Specify the approach used for applicability domain assessment (e.g. bounding box, leverage, distance based, PCA bounding box, etc. ). If the approach used was descriptor value based (e.g. bounding box, leverage), please mention which descriptors did play the most important rule for the applicability domain definition. If the approach used for definition of the applicability domain requires using threshold values, please give these values.
        /// </summary>
        string ApplicabilityDomainAssessmentMethod { get; }

        /// <summary>
        /// Applicability domain assessment tools (e.g. for leverage calculation) can be part of the model software or they can be implemented within a different program. If the software was a custom made code, it must be described in sufficient detail that it can be reproduced. If the application domain is calculated with commercially available software, then it is sufficient to specify the software used and its version.
        /// </summary>
        string ApplicabilityDomainAssessmentSoftwareNameVersion { get; }

        /// <summary>
        /// Please describe here the range of the descriptors, activity (or of the values of the response variable) in the training set. If applicable (e.g. classification model) please describe for which classes the model is applicable. This will give the users an understanding about the prediction range of the model.
        /// </summary>
        string ApplicabilityLimits { get; }

        #endregion

        #region Availability of the Training Set Used for Model Development

        /// <summary>
        /// Please indicate the availability of the training set to make possible the estimation of the information the user will obtain with respect to the position of a new compound compared to the training set used in the model e.g. consensus-based reliability assessment, chemical novelty etc.
        /// </summary>
        string TrainingSetAvailability { get; }

        /// <summary>
        /// If the training set is available, please list the compounds and give the structures in a common format (e.g. molfile format), together with all the other information about them (e.g. units, value of the response variable, original reference). If the dataset was not yet published, we suggest that, in case of the regression models, the training set will be described through its minimum, average and maximum value of the response variable and the minimum, average, maximum values of the descriptors. This item will allow for the estimation of the range of applicability of the developed model.
        /// </summary>
        string TrainingSetInformation { get; }

        /// <summary>
        /// Please report here the descriptors data file name or links (if the descriptors data is publicly available) or indicate that the descriptors data is not available publicly and can be obtained per request. If the descriptors are not stored in a file which can be distributed, then information must be given about how to obtain descriptor values for the training set compounds.
        /// </summary>
        string TrainingSetDescriptorsData { get; }

        /// <summary>
        /// Similarly, please provide the training set observed response data file name / link or state that the information can be obtained per request.
        /// </summary>
        string TrainingSetResponseData { get; }

        /// <summary>
        /// OPTIONAL. Please specify whether the model has been developed on the complete available dataset or if it was split into subsets by the authors, and will be tested externally to estimate the performance of the chosen modelling approach. If more than one splitting was done, please specify all options. (This item is discussed in the OECD document as a part of Principle 3.)
        /// </summary>
        string TrainingSetOtherInformation { get; }

        /// <summary>
        /// If any special preprocessing of the property data was used before the modelling (calculation of the n-th root etc.), please describe it in this element. This element will help the user to better understand the response values predicted by the model.
        /// </summary>
        string PreprocessingBeforeModeling { get; }

        #endregion

        #region Validation Process Within Model Development

        /// <summary>
        /// Please describe the model performance for the internal evaluation (model fitting, goodness of fit) and the measure you used. Give the results as they are reported in validation. [This item is covered by the recommendations within OECD Principle 3, as well as Principle 4.]
        /// </summary>
        string StatisticsGoodnessOfFit { get; }

        /// <summary>
        /// Please describe the statistics used for leave-one-out cross-validation, if any was made, and report the obtained results. [This item is covered by the recommendations within OECD Principle 3, as well as Principle 4.]
        /// </summary>
        string StatisticsLeaveOneOutCrossValidation { get; }

        /// <summary>
        /// Please describe the statistics used for leave-HM-out cross-validation, if any was made, and report the obtained results, and describe how the k was selected. [This item is covered by the recommendations within OECD Principle 3, as well as Principle 4.]
        /// </summary>
        string StatisticsLeaveManyOutCrossValidation { get; }

        /// <summary>
        /// Please describe the robustness experiment you made, if any was made (for instance, by splitting the data into training and test set and by performing repeated fitting with randomizing of the response). Give the results as they are reported in validation. [This item is covered by the recommendations within OECD Principle 3, as well as Principle 4.]
        /// </summary>
        string StatisticsYScrambling { get; }

        /// <summary>
        /// Please describe the robustness experiment you made, if any was made (for instance, by using leave-n% out fitting and by repeated fitting the model on all of the splits). Give the results as they are reported in validation. [This item is covered by the recommendations within OECD Principle 3, as well as Principle 4.]
        /// </summary>
        string StatisticsBootstrap { get; }

        /// <summary>
        /// OPTIONAL. Please describe any other statistics that have been made to assess the performance of the model. Give the results as they are reported in validation. [This item is covered by the recommendations within OECD Principle 3.]
        /// </summary>
        string StatisticsOther { get; }

        #endregion

        #region Availability of an External Validation Set (OPTIONAL)


        /// <summary>
        /// Please indicate if an external validation set are available and can be forwarded per request to the Toolbox centre depositary. [The question covers the a priori general availability of an external validation set. So, even if the user has or ceased to have access to the external validation set, this element should hold as long as the chosen modelling approach used an external validation set to estimate its performance.]
        /// </summary>
        string ExternalValidationSetAvailability { get; }

        /// <summary>
        /// In case the external validation set is available, please list the compounds together with all the other information about them (e.g.  units, value of the response variable, original reference). This list will allow for the assessment of the expected model performance for a new chemical. This item has been described as a recommended action in OECD Principle 3.
        /// </summary>
        string ExternalValidationSetInformation { get; }

        /// <summary>
        /// Please report here the descriptors data file name or links (if the descriptors data is publicly available) or indicate that the descriptors data is not available publicly and can be obtained per request.
        /// </summary>
        string ExternalValidationSetDescriptorsData { get; }

        /// <summary>
        /// Similarly, please provide the external validation set observed response data file name / link or state that the information can be obtained per request.
        /// </summary>
        string ExternalValidationSetResponseData { get; }

        /// <summary>
        /// OPTIONAL. Here, please briefly describe any other information that should be known about the external validation set.
        /// </summary>
        string ExternalValidationSetOtherInfo { get; }

        #endregion

        #region Description of External Validation Process Within Model Development

        /// <summary>
        /// If external validation has been performed, please describe the way in which the external test set was selected (for instance, systematically (every Nth compound), randomly, or by a method based on the experimental design of the series). If external validation has not been done, but applied validation process of another type, that would give the user an understanding of the predictive power of the model it should be described here. [This item is covered by OECD Principle 3.]
        /// </summary>
        string TestSetExperimentalDesign { get; }

        /// <summary>
        /// Please provide the statistics (measures) used and the results of the performance of the model on the test set. Please specify the number of compounds in the validation set, and estimate the ranges of the descriptors for compounds in the validation set and give other information on the validation set (as recommended within OECD Principle 3). [This item is covered by the recommendations within OECD Principle 3 and Principle 4.]
        /// </summary>
        string ExternalValidationPredictivityStatistics { get; }

        /// <summary>
        /// Please provide here more information and reference. Give the results as they are reported in validation. Please specify the limitations of the model predictivity, as established by the external or other type of validation performed within the model validation process. It can directly report (when given precisely) the prediction uncertainty and put on exact place the user’s further decision. (This information is also recommended by Principle 4.)
        /// </summary>
        string ExternalValidationSetPredictivityAssessment { get; }

        /// <summary>
        /// Please provide here some remarks that a potential user should know about the external validation. [This item cannot be directly covered by the OECD Principles, since the OECD Principles do not cover the situation when an external validation set is not available.]
        /// </summary>
        string ExternalValidationComments { get; }

        #endregion

        #region Mechanistic interpretation of the model

        /// <summary>
        /// A general knowledge on the mechanism of the studied endpoint should be described here. This will allow the user to better understand the model and the model prediction in the context of the domain of its applicability compared to an external compound. [Covered by Principle 5.]
        /// </summary>
        string MechanisticBasis { get; }

        /// <summary>
        /// Please indicate here whether the mechanism was known prior to the model development and/or whether some of the descriptors of the model specify / relate to the mechanism of activity of the substances in the training set. [This item is covered by the OECD Principle 5.]
        /// </summary>
        string MechanisticInterpretationPrioriOrPosteriori { get; }

        /// <summary>
        /// Other information could be introduced here, for example, if a mechanistic interpretation of the model has been made but could not be directly tied to the model descriptors.
        /// </summary>
        string MechanisticInterpretationOtherInfo { get; }

        /// <summary>
        /// OPTIONAL. Please comment, when possible, on the individual complete contributions of the different model parameters or on the compounds which are mis-predicted by the model in the training or the prediction set. Please comment also the poor prediction set compounds and why the set was considered as poorly predicted. [This item is a part of numerous recommendations within OECD Principle 3 and Principle 4.]
        /// </summary>
        string Comments { get; }

        #endregion

        #region Bibliography (optional)

        /// <summary>
        /// OPTIONAL. Please give the references to any literature data needed to properly understand the functioning and the peculiarities of the model.
        /// </summary>
        string Bibliography { get; }

        #endregion

        #region Supporting information


        /// <summary>
        /// OPTIONAL. Please add here any information that can directly help the user to better understand the behaviour of the model and to gain confidence in the predictions.
        /// </summary>
        string SupportingInfo { get; }

        #endregion
    }
}
