/*
 * ToolboxData copy that also carries a MolWeight value. The value is taken from the
 * IDataWithMolWeight source at construction and is read-only afterwards.
 */
using System;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Data
{
    [Serializable]
    public class ToolboxDataWithMolWeight : ToolboxData, IDataWithMolWeight
    {
        private readonly double? _molWeight;

        public ToolboxDataWithMolWeight(IDataWithMolWeight other)
            : base((IData)other)
        {
            _molWeight = other.MolWeight;
        }

        public double? MolWeight
        {
            get { return _molWeight; }
        }
    }
}
