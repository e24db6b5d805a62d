/*
 * Holds one composition entry: a real minimum and maximum proportion and a typical proportion,
 * each with its own qualifier, plus separate units for typical and real values. The real bounds
 * and all qualifiers are fixed once constructed. The typical value and the typical unit can still
 * be changed. The Min, Max and Typical members are aliases that read the same fields.
 */
using System;
using System.Runtime.Serialization;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Connectivity;
/// <summary>
/// Base implementation of the composition record.
/// </summary>
/// <typeparam name="TK">Unit type. No restrictions applied.</typeparam>
[Serializable]
public abstract class BaseCompositionRecord<TK>
{
    private readonly DataQualifier _proportionRealMaxQualifier;
    private readonly DataQualifier _proportionRealMinQualifier;
    private readonly DataQualifier _proportionTypicalQualifier;
    private readonly float? _proportionRealMax;
    private readonly float? _proportionRealMin;
    private float? _proportionTypical;
    private TK _unitTypical;
    /// <summary>
    /// Marked optional so that data serialized before this field existed still deserializes, with
    /// the field left at default(TK).
    /// </summary>
    [OptionalField(VersionAdded = 1)] private TK _unitReal;

    protected BaseCompositionRecord(DataQualifier proportionRealMinQualifier, float? proportionRealMin,
        DataQualifier proportionRealMaxQualifier, float? proportionRealMax, DataQualifier proportionTypicalQualifier,
        float? proportionTypical, TK proportionUnitTypical, TK proportionUnitReal)
    {
        _proportionRealMinQualifier = proportionRealMinQualifier;
        _proportionRealMin = proportionRealMin;
        _proportionRealMaxQualifier = proportionRealMaxQualifier;
        _proportionRealMax = proportionRealMax;
        _proportionTypicalQualifier = proportionTypicalQualifier;
        _proportionTypical = proportionTypical;
        _unitTypical = proportionUnitTypical;
        // Goes through the private setter, so _unitReal receives the value and the newer backing
        // field is reset to default.
        UnitReal = proportionUnitReal;
    }

    /// <summary>
    /// Copies through the public properties, so UnitReal is read with its fallback and then stored
    /// in _unitReal.
    /// </summary>
    protected BaseCompositionRecord(BaseCompositionRecord<TK> brecord) : this(brecord.ProportionRealMinQualifier,
        brecord.ProportionRealMin, brecord.ProportionRealMaxQualifier, brecord.ProportionRealMax,
        brecord.ProportionTypicalQualifier, brecord.ProportionTypical, brecord.UnitTypical, brecord.UnitReal)
    {
    }

    /// <summary>
    /// Leaves every qualifier and both units at their defaults, and nulls only the three
    /// proportions.
    /// </summary>
    protected BaseCompositionRecord()
    {
        _proportionRealMax = null;
        _proportionRealMin = null;
        _proportionTypical = null;
    }

    public DataQualifier ProportionRealMinQualifier => _proportionRealMinQualifier;

    public float? ProportionRealMin => _proportionRealMin;

    public DataQualifier ProportionRealMaxQualifier => _proportionRealMaxQualifier;

    public float? ProportionRealMax => _proportionRealMax;

    public DataQualifier ProportionTypicalQualifier => _proportionTypicalQualifier;


    public float? ProportionTypical
    {
        get => _proportionTypical;
        set => _proportionTypical = value;
    }

    public DataQualifier MinQualifier => ProportionRealMinQualifier;

    public DataQualifier MaxQualifier => ProportionRealMaxQualifier;

    public DataQualifier TypicalQualifier => ProportionTypicalQualifier;

    public TK UnitTypical
    {
        get => _unitTypical;
        set => _unitTypical = value;
    }

    public float? TypicalValue => ProportionTypical;

    /// <summary>
    /// Unit of the real values, in opposition to typical value.
    /// </summary>
    public TK UnitReal {
        // Prefers the newer backing field, but falls back to _unitReal when that field is null or
        // equals default(TK). That happens after every call of the setter, or when deserialized
        // data lacks the field.
        get => _unitRealBackingField == null || _unitRealBackingField.Equals(default(TK)) ? _unitReal : _unitRealBackingField;
        private set {
            _unitReal = value;
            _unitRealBackingField = default;
        }
    }
    [OptionalField(VersionAdded = 2)]
    private TK _unitRealBackingField;
}
