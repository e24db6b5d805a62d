/*
 * Serializable, cloneable scalar value with a qualifier and a unit of measure. The unit lives
 * inside a SerializableUnitInfo wrapper and is set effectively once: SetUnit allows a change only
 * while the unit is unset or a NoUnit. Clear resets the unit to NoUnit, so a new unit may be
 * assigned afterwards.
 */
using System;
using System.IO;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Tools;

namespace Toolbox.General.Data
{
    [Serializable]
    public class ScalarData : IScalarData
    {
        #region -- Fields --

        private DataQualifier _qualifier;

        private SerializableUnitInfo _serUnitInfo = new SerializableUnitInfo();

        private double? _value;
        /// <summary>
        /// A null unit is rejected with InvalidDataException, so instances built this way carry a
        /// unit.
        /// </summary>
        public ScalarData(double? value, DataQualifier qualifier, IUnitInfo unit)
        {
            _value = value;
            Qualifier = qualifier;
            Unit = unit ?? throw new InvalidDataException("Scalar data must have unit!");
        }
        /// <summary>
        /// Copies through the other object's Value property, which derived types may compute rather
        /// than store.
        /// </summary>
        public ScalarData(IScalarData other)
            : this(other.Value, other.Qualifier, other.Unit)
        { }

        public ScalarData(double? meanValue, IUnitInfo unit) :

            this(meanValue, DataQualifier.None, unit)
        { }

        protected ScalarData(IUnitInfo unit)
        {
            Unit = unit;
        }

        public ScalarData()
        {
        }

        public virtual object Clone()
        {
            return new ScalarData(this);
        }
        public virtual double? Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public DataQualifier Qualifier
        {
            get { return _qualifier; }
            set
            {
                _qualifier = value;
            }
        }

        public IUnitInfo Unit
        {
            get
            {
                return _serUnitInfo.Unit;
            }

            private set
            {
                SetUnit(value);
            }
        }


        #endregion

        /// <summary>
        /// The new unit is accepted if none is set, if the current one is a NoUnit, or if it equals
        /// the current one. Any other change throws ArgumentException. The wrapper is replaced, not
        /// mutated.
        /// </summary>
        public void SetUnit(IUnitInfo unit)
        {
            if (_serUnitInfo.Unit != null && !(_serUnitInfo.Unit is NoUnit) && !unit.Equals(_serUnitInfo.Unit))
                throw new ArgumentException("Unit cannot be changed");

            _serUnitInfo = new SerializableUnitInfo(unit);
        }

        /// <summary>
        /// Resetting the unit to NoUnit reopens it for SetUnit.
        /// </summary>
        public virtual void Clear()
        {
            Value = null;
            Qualifier = DataQualifier.None;
            _serUnitInfo = new SerializableUnitInfo(NoUnit.UnknownDataType);
        }


        #region --String Representation--
        public override string ToString()
        {
            string res;

            // Formats with default ToolboxFormatOptions and discards the text returned through the
            // out parameter.
            return DataValueTools.ScalarToText(
                this,
                new ToolboxFormatOptions(),
                "",
                out res,
                false,
                false);
        }
        #endregion
    }
}
