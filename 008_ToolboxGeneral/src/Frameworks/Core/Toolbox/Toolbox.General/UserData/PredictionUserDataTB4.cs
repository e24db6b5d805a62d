/*
 * Abstract base for prediction report data. It adds author, contact, summary, interpretation,
 * adequacy and elimination texts, plus a reported chemical count, to the category fields, and it
 * requires each subclass to supply Clone. Subclasses clone by passing themselves to their copy
 * constructor, which chains through this class's copy constructor and then the category class's.
 */
using System;

namespace Toolbox.General.UserData
{
    [Serializable]
    public abstract class PredictionUserDataTB4 : CategoryUserDataTB4, ICloneable
    {
        #region Private fields

        private string _adequacyOfPrediction;
        private string _author;
        private string _contactDetails;
        private string _dataEliminationJustification;
        private string _mechanisticInterpretation;
        /// <summary>
        /// This count is zero when it is never set, or when copying from a null source.
        /// </summary>
        private int _reportedChemicalsCount;
        private string _summary;

        #endregion

        #region Constructors

        protected PredictionUserDataTB4()
        {
        }

        /// <summary>
        /// The category copy runs first through base(other), and then the seven fields declared
        /// here are copied. A null source leaves them at their defaults.
        /// </summary>
        protected PredictionUserDataTB4(PredictionUserDataTB4 other)
            : base(other)
        {
            if (other != null)
            {
                this._author = other.Author;
                this._contactDetails = other.ContactDetails;
                this._summary = other.Summary;
                this._mechanisticInterpretation = other.MechanisticInterpretation;
                this._adequacyOfPrediction = other.AdequacyOfPrediction;
                this._dataEliminationJustification = other.DataEliminationJustification;
                this._reportedChemicalsCount = other.ReportedChemicalsCount;
            }
        }

        #endregion

        #region Public properties

        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        public string ContactDetails
        {
            get { return _contactDetails; }
            set { _contactDetails = value; }
        }

        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }

        public string MechanisticInterpretation
        {
            get { return _mechanisticInterpretation; }
            set { _mechanisticInterpretation = value; }
        }

        public string AdequacyOfPrediction
        {
            get { return _adequacyOfPrediction; }
            set { _adequacyOfPrediction = value; }
        }

        public string DataEliminationJustification
        {
            get { return _dataEliminationJustification; }
            set { _dataEliminationJustification = value; }
        }

        public int ReportedChemicalsCount
        {
            get { return _reportedChemicalsCount; }
            set { _reportedChemicalsCount = value; }
        }

        #endregion

        /// <summary>
        /// Declared abstract so every concrete subclass must implement it. Being public with a
        /// matching signature, it also serves as this class's ICloneable.Clone.
        /// </summary>
        public new abstract object Clone();
    }
}
