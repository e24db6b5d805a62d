/*
 * Extends ScalarData with an optional minimum and maximum, each with its own qualifier. The stored
 * central value is exposed as OwnValue. Value is overridden to return whatever
 * DataValueTools.GetDataValue derives from the whole object. Copying code therefore reads OwnValue
 * from IData sources so the stored number, not a derived one, is carried over, and Clone goes
 * through the IData constructor for the same reason.
 */
using System;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Data
{
    [Serializable]
    public class ToolboxData : ScalarData, IData
    {
        #region --Fields--

        private DataQualifier _maxQualifier;
        private double? _maxValue;
        private DataQualifier _minQualifier;
        private double? _minValue;

        #endregion

        #region --Ctors--
        /// <summary>
        /// Konstruktor pouze pro Serializaci
        /// </summary>
        protected ToolboxData()
        { }

        public ToolboxData(double? value, DataQualifier qualifier, IUnitInfo unit)

            : base(value, qualifier, unit)
        {
        }

        public ToolboxData(double? value, DataQualifier qualifier, IUnitInfo unit, double? minValue, DataQualifier minQualifier,
                           double? maxValue, DataQualifier maxQualifier)
            : this(value, qualifier, unit)
        {
            MinQualifier = minQualifier;
            MinValue = minValue;
            MaxQualifier = maxQualifier;
            MaxValue = maxValue;
        }

        public ToolboxData(IUnitInfo unit)
            : base(unit)
        {
        }

        /// <summary>
        /// Accepts any IScalarData. When the source is also an IData, its bounds and bound
        /// qualifiers are copied too; otherwise they stay unset.
        /// </summary>
        public ToolboxData(IScalarData scalar)
            : this(scalar.Value, scalar.Qualifier, scalar.Unit)
        {
            var d = scalar as IData;
            if (d != null)
            {
                MinValue = d.MinValue;
                MaxValue = d.MaxValue;
                MinQualifier = d.MinQualifier;
                MaxQualifier = d.MaxQualifier;
            }
        }

        /// <summary>
        /// Chains with OwnValue instead of Value so a derived value is not stored as this object's
        /// own value.
        /// </summary>
        public ToolboxData(IData mData)
            : this(mData.OwnValue, mData.Qualifier, mData.Unit)
        {
            MinValue = mData.MinValue;
            MaxValue = mData.MaxValue;
            MinQualifier = mData.MinQualifier;
            MaxQualifier = mData.MaxQualifier;
        }
        #endregion

        public double? MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public double? MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public DataQualifier MinQualifier
        {
            get { return _minQualifier; }
            set { _minQualifier = value; }
        }

        public DataQualifier MaxQualifier
        {
            get { return _maxQualifier; }
            set { _maxQualifier = value; }
        }

        /// <summary>
        /// Gives the raw stored central value, bypassing the Value override.
        /// </summary>
        public double? OwnValue
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

        #region -- IScalarData Members --

        /// <summary>
        /// Computed on every read from this object's fields; the stored number is available through
        /// OwnValue.
        /// </summary>
        public override double? Value => DataValueTools.GetDataValue(this);

        #endregion

        #region Overrides of ScalarData

        public override object Clone()
        {
            // The cast selects the IData constructor, which copies OwnValue and all four bound
            // fields.
            return new ToolboxData((IData)this);
        }

        #endregion

        #region -- Data --

        /// <summary>
        /// Clears the base value, qualifier and unit first, then the bounds and their qualifiers.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            MinValue = null;
            MaxValue = null;
            MinQualifier = DataQualifier.None;
            MaxQualifier = DataQualifier.None;
        }
        #endregion

        #region --String Representation--
        public override string ToString()
        {
            string parseResult;
            // Formats the full data point with default options and discards the out text.
            return DataValueTools.DataPointText(
                this,
                new ToolboxFormatOptions(),
                "",
                out parseResult,
                true,
                false,
                true);

        }
        #endregion
    }
}
