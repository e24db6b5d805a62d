/*
 * Adds an integer Id to numeric metadata. Clone copies the Id explicitly, because the copy
 * constructor does not carry it.
 */
using System;
using Toolbox.Declarations;

namespace Toolbox.General.Metadata
{
    /// <summary>
    /// Metadata item storing double value and identity
    /// </summary>
    [Serializable]
    public class Duration : MeasuredData
    {
        #region fields
        /// <summary>
        /// Defaults to 0 unless set.
        /// </summary>
        private int _id;
        #endregion

        #region constructors

        public Duration()
        {
        }

        public Duration(MeasuredData data) : base(data)
        {
        }
        #endregion

        #region properties

        public int Id
        {
            get => _id;
            set => _id = value;
        }
        #endregion

        public override object Clone()
        {
            return new Duration(this) { Id = _id };
        }
    }
}
