/*
 * Holds the free-text sections of a QMRF record as settable string properties, plus one DateTime,
 * on top of ToolboxQmrf. The copy constructor hands other to the base constructor, then copies
 * each of these properties from any IToolboxQmrfData. A new object can therefore be made from an
 * instance of another class that implements the interface.
 */
using System;

namespace Toolbox.General.Objects.Qsars
{
    [Serializable]
    public sealed class ToolboxQmrfData : ToolboxQmrf, IToolboxQmrfData
    {
        /// <summary>
        /// Each property below only reads or writes its backing field. Nothing is validated, so
        /// null and empty strings are accepted everywhere.
        /// </summary>
        public string OtherRelatedModels
        {
            get { return _otherRelatedModels; }
            set { _otherRelatedModels = value; }
        }

        public string SoftwareNameVersion
        {
            get { return _softwareNameVersion; }
            set { _softwareNameVersion = value; }
        }

        /// <summary>
        /// The only non-string section. On a new instance it holds default(DateTime), which is
        /// DateTime.MinValue, instead of null.
        /// </summary>
        public DateTime QmrfDate
        {
            get { return _qmrfDate; }
            set { _qmrfDate = value; }
        }

        public string QmrfAuthorsNamesContacts
        {
            get { return _qmrfAuthorsNamesContacts; }
            set { _qmrfAuthorsNamesContacts = value; }
        }

        public string QmrfUpdates
        {
            get { return _qmrfUpdates; }
            set { _qmrfUpdates = value; }
        }

        /// <summary>
        /// Kept as free text, unlike QmrfDate, so no date parsing or format check happens.
        /// </summary>
        public string DateOfQmrfUpdates
        {
            get { return _dateOfQmrfUpdates; }
            set { _dateOfQmrfUpdates = value; }
        }

        public string ModelDevelopersNamesContacts
        {
            get { return _modelDevelopersNamesContacts; }
            set { _modelDevelopersNamesContacts = value; }
        }

        /// <summary>
        /// A string, so no numeric range is enforced.
        /// </summary>
        public string ModelYearOfReleaseOrPublication
        {
            get { return _modelYearOfReleaseOrPublication; }
            set { _modelYearOfReleaseOrPublication = value; }
        }

        public string ModelReferencesToPapersAndSoftware
        {
            get { return _modelReferencesToPapersAndSoftware; }
            set { _modelReferencesToPapersAndSoftware = value; }
        }

        /// <summary>
        /// Read by ToolboxQmrfTools.QmrfModelAvailabilityInfo, which combines it with the base
        /// ContentLocation.
        /// </summary>
        public string ModelInformationAvailability
        {
            get { return _modelInformationAvailability; }
            set { _modelInformationAvailability = value; }
        }

        public string AnotherQmrfForTheSameModel
        {
            get { return _anotherQmrfForTheSameModel; }
            set { _anotherQmrfForTheSameModel = value; }
        }

        public string EndpointSpecies
        {
            get { return _endpointSpecies; }
            set { _endpointSpecies = value; }
        }

        public string Endpoint
        {
            get { return _endpoint; }
            set { _endpoint = value; }
        }

        public string EndpointComment
        {
            get { return _endpointComment; }
            set { _endpointComment = value; }
        }

        public string EndpointUnits
        {
            get { return _endpointUnits; }
            set { _endpointUnits = value; }
        }

        /// <summary>
        /// Plain text like the other endpoint fields; units and variable are not linked or checked
        /// against each other.
        /// </summary>
        public string DependentVariable
        {
            get { return _dependentVariable; }
            set { _dependentVariable = value; }
        }

        public string ExperimentalProtocol
        {
            get { return _experimentalProtocol; }
            set { _experimentalProtocol = value; }
        }

        public string EndpointDataQualityAndVariability
        {
            get { return _endpointDataQualityAndVariability; }
            set { _endpointDataQualityAndVariability = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string AlgorithmDescription
        {
            get { return _algorithmDescription; }
            set { _algorithmDescription = value; }
        }

        /// <summary>
        /// Descriptor details are all single strings; any list structure inside them is up to the
        /// writer and reader.
        /// </summary>
        public string Descriptors
        {
            get { return _descriptors; }
            set { _descriptors = value; }
        }

        public string DescriptorSelection
        {
            get { return _descriptorSelection; }
            set { _descriptorSelection = value; }
        }

        public string DescriptorGenerationAlgorithm
        {
            get { return _descriptorGenerationAlgorithm; }
            set { _descriptorGenerationAlgorithm = value; }
        }

        public string DescriptorGenerationSoftwareNameVersion
        {
            get { return _descriptorGenerationSoftwareNameVersion; }
            set { _descriptorGenerationSoftwareNameVersion = value; }
        }

        public string ApplicabilityDomainDescription
        {
            get { return _applicabilityDomainDescription; }
            set { _applicabilityDomainDescription = value; }
        }

        public string ApplicabilityDomainAssessmentMethod
        {
            get { return _applicabilityDomainAssessmentMethod; }
            set { _applicabilityDomainAssessmentMethod = value; }
        }

        public string ApplicabilityDomainAssessmentSoftwareNameVersion
        {
            get { return _applicabilityDomainAssessmentSoftwareNameVersion; }
            set { _applicabilityDomainAssessmentSoftwareNameVersion = value; }
        }

        public string ApplicabilityLimits
        {
            get { return _applicabilityLimits; }
            set { _applicabilityLimits = value; }
        }

        /// <summary>
        /// The availability flags are strings here, not booleans, so any text is stored as given.
        /// </summary>
        public string TrainingSetAvailability
        {
            get { return _trainingSetAvailability; }
            set { _trainingSetAvailability = value; }
        }

        public string TrainingSetInformation
        {
            get { return _trainingSetInformation; }
            set { _trainingSetInformation = value; }
        }

        public string TrainingSetDescriptorsData
        {
            get { return _trainingSetDescriptorsData; }
            set { _trainingSetDescriptorsData = value; }
        }

        public string TrainingSetResponseData
        {
            get { return _trainingSetResponseData; }
            set { _trainingSetResponseData = value; }
        }

        public string TrainingSetOtherInformation
        {
            get { return _trainingSetOtherInformation; }
            set { _trainingSetOtherInformation = value; }
        }

        public string PreprocessingBeforeModeling
        {
            get { return _preprocessingBeforeModeling; }
            set { _preprocessingBeforeModeling = value; }
        }

        /// <summary>
        /// Each statistic is stored as one opaque string, with no numeric parsing.
        /// </summary>
        public string StatisticsGoodnessOfFit
        {
            get { return _statisticsGoodnessOfFit; }
            set { _statisticsGoodnessOfFit = value; }
        }

        public string StatisticsLeaveOneOutCrossValidation
        {
            get { return _statisticsLeaveOneOutCrossValidation; }
            set { _statisticsLeaveOneOutCrossValidation = value; }
        }

        public string StatisticsLeaveManyOutCrossValidation
        {
            get { return _statisticsLeaveManyOutCrossValidation; }
            set { _statisticsLeaveManyOutCrossValidation = value; }
        }

        public string StatisticsYScrambling
        {
            get { return _statisticsYScrambling; }
            set { _statisticsYScrambling = value; }
        }

        public string StatisticsBootstrap
        {
            get { return _statisticsBootstrap; }
            set { _statisticsBootstrap = value; }
        }

        public string StatisticsOther
        {
            get { return _statisticsOther; }
            set { _statisticsOther = value; }
        }

        /// <summary>
        /// External-validation sections start here and, like the rest, default to null.
        /// </summary>
        public string ExternalValidationSetAvailability
        {
            get { return _externalValidationSetAvailability; }
            set { _externalValidationSetAvailability = value; }
        }

        public string ExternalValidationSetInformation
        {
            get { return _externalValidationSetInformation; }
            set { _externalValidationSetInformation = value; }
        }

        public string ExternalValidationSetDescriptorsData
        {
            get { return _externalValidationSetDescriptorsData; }
            set { _externalValidationSetDescriptorsData = value; }
        }

        public string ExternalValidationSetResponseData
        {
            get { return _externalValidationSetResponseData; }
            set { _externalValidationSetResponseData = value; }
        }

        public string ExternalValidationSetOtherInfo
        {
            get { return _externalValidationSetOtherInfo; }
            set { _externalValidationSetOtherInfo = value; }
        }

        public string TestSetExperimentalDesign
        {
            get { return _testSetExperimentalDesign; }
            set { _testSetExperimentalDesign = value; }
        }

        public string ExternalValidationPredictivityStatistics
        {
            get { return _externalValidationPredictivityStatistics; }
            set { _externalValidationPredictivityStatistics = value; }
        }

        public string ExternalValidationSetPredictivityAssessment
        {
            get { return _externalValidationSetPredictivityAssessment; }
            set { _externalValidationSetPredictivityAssessment = value; }
        }

        public string ExternalValidationComments
        {
            get { return _externalValidationComments; }
            set { _externalValidationComments = value; }
        }

        /// <summary>
        /// Read and copied the same way as every other section; the copy constructor lists them in
        /// a different order, which has no effect because the setters are independent.
        /// </summary>
        public string MechanisticBasis
        {
            get { return _mechanisticBasis; }
            set { _mechanisticBasis = value; }
        }

        public string MechanisticInterpretationPrioriOrPosteriori
        {
            get { return _mechanisticInterpretationPrioriOrPosteriori; }
            set { _mechanisticInterpretationPrioriOrPosteriori = value; }
        }

        public string MechanisticInterpretationOtherInfo
        {
            get { return _mechanisticInterpretationOtherInfo; }
            set { _mechanisticInterpretationOtherInfo = value; }
        }

        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        public string Bibliography
        {
            get { return _bibliography; }
            set { _bibliography = value; }
        }

        /// <summary>
        /// Last section property; every new property needs a backing field below and a line in the
        /// copy constructor.
        /// </summary>
        public string SupportingInfo
        {
            get { return _supportingInfo; }
            set { _supportingInfo = value; }
        }

        /// <summary>
        /// Backing fields of a [Serializable] class. Binary serialization records them by field
        /// name, so renaming, removing or changing the type of one changes the stored form.
        /// </summary>
        private string _otherRelatedModels;
        private string _softwareNameVersion;
        private DateTime _qmrfDate;
        private string _qmrfAuthorsNamesContacts;
        private string _qmrfUpdates;
        private string _dateOfQmrfUpdates;
        private string _modelDevelopersNamesContacts;
        private string _modelYearOfReleaseOrPublication;
        private string _modelReferencesToPapersAndSoftware;
        private string _modelInformationAvailability;
        private string _anotherQmrfForTheSameModel;
        private string _endpointSpecies;
        private string _endpoint;
        private string _endpointComment;
        private string _endpointUnits;
        private string _dependentVariable;
        private string _experimentalProtocol;
        private string _endpointDataQualityAndVariability;
        private string _type;
        private string _algorithmDescription;
        private string _descriptors;
        private string _descriptorSelection;
        private string _descriptorGenerationAlgorithm;
        private string _descriptorGenerationSoftwareNameVersion;
        private string _applicabilityDomainDescription;
        private string _applicabilityDomainAssessmentMethod;
        private string _applicabilityDomainAssessmentSoftwareNameVersion;
        private string _applicabilityLimits;
        private string _trainingSetAvailability;
        private string _trainingSetInformation;
        private string _trainingSetDescriptorsData;
        private string _trainingSetResponseData;
        private string _trainingSetOtherInformation;
        private string _preprocessingBeforeModeling;
        private string _statisticsGoodnessOfFit;
        private string _statisticsLeaveOneOutCrossValidation;
        private string _statisticsLeaveManyOutCrossValidation;
        private string _statisticsYScrambling;
        private string _statisticsBootstrap;
        private string _statisticsOther;
        private string _externalValidationSetAvailability;
        private string _externalValidationSetInformation;
        private string _externalValidationSetDescriptorsData;
        private string _externalValidationSetResponseData;
        private string _externalValidationSetOtherInfo;
        private string _testSetExperimentalDesign;
        private string _externalValidationPredictivityStatistics;
        private string _externalValidationSetPredictivityAssessment;
        private string _externalValidationComments;
        private string _mechanisticBasis;
        private string _mechanisticInterpretationOtherInfo;
        private string _mechanisticInterpretationPrioriOrPosteriori;
        private string _comments;
        private string _bibliography;
        private string _supportingInfo;

        /// <summary>
        /// Leaves every string null and QmrfDate at DateTime.MinValue; the base parameterless
        /// constructor runs first.
        /// </summary>
        public ToolboxQmrfData()
        {

        }

        /// <summary>
        /// The base constructor runs before any line here. other must not be null, because the
        /// first property read dereferences it.
        /// </summary>
        public ToolboxQmrfData(IToolboxQmrfData other) : base(other)
        {
            // String values are assigned by reference; strings are immutable, so later changes to
            // other do not reach this object.
            OtherRelatedModels = other.OtherRelatedModels;
            SoftwareNameVersion = other.SoftwareNameVersion;
            // The DateTime is a value type and is copied as a value.
            QmrfDate = other.QmrfDate;
            QmrfAuthorsNamesContacts = other.QmrfAuthorsNamesContacts;
            QmrfUpdates = other.QmrfUpdates;
            DateOfQmrfUpdates = other.DateOfQmrfUpdates;
            ModelDevelopersNamesContacts = other.ModelDevelopersNamesContacts;
            ModelYearOfReleaseOrPublication = other.ModelYearOfReleaseOrPublication;
            ModelReferencesToPapersAndSoftware = other.ModelReferencesToPapersAndSoftware;
            ModelInformationAvailability = other.ModelInformationAvailability;
            AnotherQmrfForTheSameModel = other.AnotherQmrfForTheSameModel;
            EndpointSpecies = other.EndpointSpecies;
            Endpoint = other.Endpoint;
            EndpointComment = other.EndpointComment;
            EndpointUnits = other.EndpointUnits;
            DependentVariable = other.DependentVariable;
            ExperimentalProtocol = other.ExperimentalProtocol;
            EndpointDataQualityAndVariability = other.EndpointDataQualityAndVariability;
            Type = other.Type;
            AlgorithmDescription = other.AlgorithmDescription;
            Descriptors = other.Descriptors;
            DescriptorSelection = other.DescriptorSelection;
            DescriptorGenerationAlgorithm = other.DescriptorGenerationAlgorithm;
            DescriptorGenerationSoftwareNameVersion = other.DescriptorGenerationSoftwareNameVersion;
            ApplicabilityDomainDescription = other.ApplicabilityDomainDescription;
            ApplicabilityDomainAssessmentMethod = other.ApplicabilityDomainAssessmentMethod;
            ApplicabilityDomainAssessmentSoftwareNameVersion = other.ApplicabilityDomainAssessmentSoftwareNameVersion;
            ApplicabilityLimits = other.ApplicabilityLimits;
            TrainingSetAvailability = other.TrainingSetAvailability;
            TrainingSetInformation = other.TrainingSetInformation;
            TrainingSetDescriptorsData = other.TrainingSetDescriptorsData;
            TrainingSetResponseData = other.TrainingSetResponseData;
            TrainingSetOtherInformation = other.TrainingSetOtherInformation;
            PreprocessingBeforeModeling = other.PreprocessingBeforeModeling;
            StatisticsGoodnessOfFit = other.StatisticsGoodnessOfFit;
            StatisticsLeaveOneOutCrossValidation = other.StatisticsLeaveOneOutCrossValidation;
            StatisticsLeaveManyOutCrossValidation = other.StatisticsLeaveManyOutCrossValidation;
            StatisticsYScrambling = other.StatisticsYScrambling;
            StatisticsBootstrap = other.StatisticsBootstrap;
            StatisticsOther = other.StatisticsOther;
            ExternalValidationSetAvailability = other.ExternalValidationSetAvailability;
            ExternalValidationSetInformation = other.ExternalValidationSetInformation;
            ExternalValidationSetDescriptorsData = other.ExternalValidationSetDescriptorsData;
            ExternalValidationSetResponseData = other.ExternalValidationSetResponseData;
            ExternalValidationSetOtherInfo = other.ExternalValidationSetOtherInfo;
            TestSetExperimentalDesign = other.TestSetExperimentalDesign;
            ExternalValidationPredictivityStatistics = other.ExternalValidationPredictivityStatistics;
            ExternalValidationSetPredictivityAssessment = other.ExternalValidationSetPredictivityAssessment;
            ExternalValidationComments = other.ExternalValidationComments;
            MechanisticBasis = other.MechanisticBasis;
            MechanisticInterpretationOtherInfo = other.MechanisticInterpretationOtherInfo;
            MechanisticInterpretationPrioriOrPosteriori = other.MechanisticInterpretationPrioriOrPosteriori;
            Comments = other.Comments;
            Bibliography = other.Bibliography;
            // A section missing from this list would be left at its default in the copy without
            // any error.
            SupportingInfo = other.SupportingInfo;
        }
    }
}
