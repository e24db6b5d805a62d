using System;

namespace Toolbox.General.UserData
{
    /// <summary>
    ///     User data container for contains data for genotox endpoint.
    /// </summary>
    [Serializable]
    public class GenoralvaNiaionUserDataTB4 : PredictionUserDataTB4
    {
        #region Private fields

        /// <summary>
        /// New instances start with an empty string rather than null. Copying from another
        /// PredictionUserDataTB4 subtype keeps this default.
        /// </summary>
        private string _strainInformationComments = "";

        #endregion

        #region Constructors

        public GenoralvaNiaionUserDataTB4()
        {
        }

        public GenoralvaNiaionUserDataTB4(PredictionUserDataTB4 other)
            : base(other)
        {
            // Only a source of this same type carries strain comments. The base constructor copies
            // the shared fields from any PredictionUserDataTB4.
            if (other != null && other is GenoralvaNiaionUserDataTB4)
                StrainInformationComments = (other as GenoralvaNiaionUserDataTB4).StrainInformationComments;
        }

        #endregion

        #region Public properties

        public string StrainInformationComments
        {
            get { return _strainInformationComments; }
            set { _strainInformationComments = value; }
        }

        #endregion

        /// <summary>
        /// Creates a shallow copy of the object.
        /// </summary>
        /// <returns>A copy of the object.</returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so the strain comments and all inherited fields
            // are carried over.
            return new GenoralvaNiaionUserDataTB4(this);
        }
    }
}
