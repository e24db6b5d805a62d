/*
 * Holds free-text fields that describe a chemical category and the justification for it, kept as
 * plain strings behind simple properties. The class is binary-serializable. The five comment
 * fields are marked optional, so data written without them still deserializes and leaves them
 * null. The copy constructor copies every field declared here, and the prediction classes derived
 * from this one build on it for their own copying.
 */
using System;
using System.Runtime.Serialization;

namespace Toolbox.General.UserData
{
    [Serializable]
    public class CategoryUserDataTB4 : Objects.Qsars.UserData
    {
        public CategoryUserDataTB4()
        {
            // empty constructor 
        }

        /// <summary>
        /// A null source leaves every field null. Strings are immutable, so the copy shares the
        /// values but is not affected by later changes to the source. Only fields declared in this
        /// class are copied; the base class is built by its parameterless constructor, which runs
        /// implicitly.
        /// </summary>
        public CategoryUserDataTB4(CategoryUserDataTB4 other)
        {
            if (other != null)
            {
                // All fourteen properties are copied: the nine from section 1 and the five
                // optional comment fields. A field added to the class must also be added here, or
                // copies will lose it.
                this.CategoryDefinition = other.CategoryDefinition;
                this.Hypothesis = other.Hypothesis;
                this.EndpointsCovered = other.EndpointsCovered;
                this.Purity = other.Purity;
                this.PhysicochemicalPropertiesJustification = other.PhysicochemicalPropertiesJustification;
                this.StructureSimilarityJustification = other.StructureSimilarityJustification;
                this.MechanisticSimilarityJustification = other.MechanisticSimilarityJustification;
                this.SummaryJustificationFreeText = other.SummaryJustificationFreeText;
                this.ExperimenatalDataJustification = other.ExperimenatalDataJustification;
                this.PhysicochemicalSimilarityComments = other.PhysicochemicalSimilarityComments;
                this.StructureSimilarityComments = other.StructureSimilarityComments;
                this.MechanisticSimilarityComments = other.MechanisticSimilarityComments;
                this.AdditionalEndpointsComments = other.AdditionalEndpointsComments;
                this.AdditionalComments = other.AdditionalComments;
            }
        }

        #region Section 1

        /// <summary>
        /// Unlike the comment fields below, these have no OptionalField mark, so binary
        /// deserialization expects to find them in the stream.
        /// </summary>
        private string _categoryDefinition;
        private string _endpointsCovered;
        private string _experimenatalDataJustification;
        private string _hypothesis;
        private string _mechanisticSimilarityJustification;
        private string _physicochemicalPropertiesJustification;
        private string _purity;
        private string _structureSimilarityJustification;
        private string _summaryJustificationFreeText;

        public string Hypothesis
        {
            get { return _hypothesis; }
            set { _hypothesis = value; }
        }

        public string CategoryDefinition
        {
            get { return _categoryDefinition; }
            set { _categoryDefinition = value; }
        }

        public string EndpointsCovered
        {
            get { return _endpointsCovered; }
            set { _endpointsCovered = value; }
        }

        public string Purity
        {
            get { return _purity; }
            set { _purity = value; }
        }

        public string PhysicochemicalPropertiesJustification
        {
            get { return _physicochemicalPropertiesJustification; }
            set { _physicochemicalPropertiesJustification = value; }
        }

        public string StructureSimilarityJustification
        {
            get { return _structureSimilarityJustification; }
            set { _structureSimilarityJustification = value; }
        }

        public string MechanisticSimilarityJustification
        {
            get { return _mechanisticSimilarityJustification; }
            set { _mechanisticSimilarityJustification = value; }
        }

        public string ExperimenatalDataJustification
        {
            get { return _experimenatalDataJustification; }
            set { _experimenatalDataJustification = value; }
        }

        public string SummaryJustificationFreeText
        {
            get { return _summaryJustificationFreeText; }
            set { _summaryJustificationFreeText = value; }
        }

        #endregion


        /// <summary>
        /// VersionAdded = 2 marks these fields as possibly absent from older streams. When one is
        /// missing, the deserializer leaves it null instead of failing.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private string _physicochemicalSimilarityComments;

        public string PhysicochemicalSimilarityComments
        {
            get { return _physicochemicalSimilarityComments; }
            set { _physicochemicalSimilarityComments = value; }
        }

        [OptionalField(VersionAdded = 2)]
        private string _structureSimilarityComments;

        public string StructureSimilarityComments
        {
            get { return _structureSimilarityComments; }
            set { _structureSimilarityComments = value; }
        }

        [OptionalField(VersionAdded = 2)]
        private string _mechanisticSimilarityComments;

        public string MechanisticSimilarityComments
        {
            get { return _mechanisticSimilarityComments; }
            set { _mechanisticSimilarityComments = value; }
        }

        [OptionalField(VersionAdded = 2)]
        private string _additionalEndpointsComments;

        public string AdditionalEndpointsComments
        {
            get { return _additionalEndpointsComments; }
            set { _additionalEndpointsComments = value; }
        }


        /// <summary>
        /// Like the other optional fields, this one gets no value when older data is deserialized,
        /// so code reading it must allow null.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private string _additionalComments;

        public string AdditionalComments
        {
            get { return _additionalComments; }
            set { _additionalComments = value; }
        }
    }
}
