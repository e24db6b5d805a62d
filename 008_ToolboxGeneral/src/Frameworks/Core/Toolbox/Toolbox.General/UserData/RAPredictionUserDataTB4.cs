using System;

namespace Toolbox.General.UserData
{
    [Serializable]
    public class RAPredictionUserDataTB4 : PredictionUserDataTB4
    {
        public RAPredictionUserDataTB4()
        {
        }

        /// <summary>
        /// Adds no fields of its own, so the base copy constructor already copies everything.
        /// </summary>
        public RAPredictionUserDataTB4(PredictionUserDataTB4 other)
            : base(other)
        {
        }
        /// <summary>
        /// Provides a shallow copy of the class instance.
        /// </summary>
        /// <returns>A copy of the instance.</returns>
        public override object Clone()
        {
            return new RAPredictionUserDataTB4(this);
        }
    }
}
