using System;
using System.Data.HashFunction;
using System.Text;

namespace Toolbox.General.Substance.Connectivity;

/// <summary>
///     <para>Describes substance composition as the quantitative range or fraction.</para>
/// </summary>
/// <remarks>
///     <para>
///         Composition is qualifies the substance with range of perecantage compostion. For example Chemical
///         A has purity between 80% and 100%. The rest can be other substances that are not defined in the substance id.
///         The quantitative range can be also described as a fraction: A+B.
///     </para>
///     <para>
///         This class provides the unified elements that describe the composition. Derived classed MUST fill hte properties
///         in the get/set attribute, accordingly.
///         Therefore any change to the object (e.g. update from database into cache) is reflected automatically to the id.
///     </para>
/// </remarks>
[Serializable]
public abstract class BaseComposition : ICompositionQuantity, IQuantitativeRange
{
    /// <summary>
    /// Not serialized, so it is Guid.Empty after deserialization and Hash recomputes it on first
    /// access.
    /// </summary>
    [NonSerialized] protected Guid HasheOfSubstance;


    private float? _degreeOfPuritiMax;
    private float? _degreeOfPuritiMin;
    protected string Units;

    protected BaseComposition(BaseComposition composition) : this(composition.DegreeOfPuritiMin,
        composition.DegreeOfPuritiMax, composition.UnitAsText)
    {
    }

    protected BaseComposition(float? degreeOfPuritiMin, float? degreeOfPuritiMax, string units)
    {
        _degreeOfPuritiMin = degreeOfPuritiMin;
        _degreeOfPuritiMax = degreeOfPuritiMax;
        Units = units;
    }

    protected BaseComposition()
    {
        _degreeOfPuritiMin = null;
        _degreeOfPuritiMax = null;
        Units = null;
    }

    public float? DegreeOfPuritiMin
    {
        get => _degreeOfPuritiMin;
        protected set => _degreeOfPuritiMin = value;
    }

    public float? DegreeOfPuritiMax
    {
        get => _degreeOfPuritiMax;
        protected set => _degreeOfPuritiMax = value;
    }

    public virtual string UnitAsText => Units;

    public Guid Hash
    {
        get
        {
            // Guid.Empty marks the hash as not yet computed. Once cached, later changes to the key
            // data do not show in Hash until this field is reset to Guid.Empty.
            if (HasheOfSubstance.Equals(Guid.Empty))
                HasheOfSubstance = ComputeHash(x => x.StructureAsSmiles);

            return HasheOfSubstance;
        }
    }

    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens.
    /// </summary>
    public string HashString => Hash.ToString("N");

    public float? Min => DegreeOfPuritiMin;

    public float? Max => DegreeOfPuritiMax;

    public string UnitRangeAsText => Units;

    /// <summary>
    /// Equal key text always yields the same 128-bit Guid.
    /// </summary>
    public Guid ComputeHash(Func<BaseSubstance, string> structKeySelector)
    {
        var sbufer = new StringBuilder();
        FillKeyData(sbufer, structKeySelector);
        var cityHash = new CityHash(128);
        var guid = cityHash.ComputeHashGuid(sbufer.ToString());
        return guid;
    }

    /// <summary>
    /// The base key is "min|max|units", and null values append nothing. For example, min 80, max
    /// null and units "%" give "80||%". Floats are formatted with the current culture. The base
    /// ignores structKeySelector.
    /// </summary>
    public virtual void FillKeyData(StringBuilder sbuilder, Func<BaseSubstance, string> structKeySelector)
    {
        sbuilder.Append(DegreeOfPuritiMin);
        sbuilder.Append('|');
        sbuilder.Append(DegreeOfPuritiMax);
        sbuilder.Append('|');
        sbuilder.Append(Units);
    }
}
