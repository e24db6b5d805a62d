/*
 * Wraps a ToolboxData value with a free-text Label. Each constructor only forwards its arguments
 * to the matching base constructor and leaves Label null.
 */
using System;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Data;
[Serializable]
public class LabeledData : ToolboxData
{
    public LabeledData(double? value, DataQualifier qualifier, IUnitInfo unit)
        : base(value, qualifier, unit)
    {
    }

    public LabeledData(double? value, DataQualifier qualifier, IUnitInfo unit, double? minValue,
        DataQualifier minQualifier, double? maxValue, DataQualifier maxQualifier)
        : base(value, qualifier, unit, minValue, minQualifier, maxValue, maxQualifier)
    {
    }

    public LabeledData(IUnitInfo unit) : base(unit)
    {
    }

    public LabeledData(IData mData) : base(mData)
    {
    }

    /// <summary>
    /// No constructor here sets it, so callers assign it after creation.
    /// </summary>
    public string Label { get; set; }
}
