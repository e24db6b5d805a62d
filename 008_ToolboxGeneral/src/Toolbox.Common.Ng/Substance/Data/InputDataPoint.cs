using System;
using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Data;
/// <inheritdoc />
/// <summary>
///     Extended data point in input dataset.
/// </summary>
[Serializable]
public class InputDataPoint : ToolboxData
{
    /// <summary>
    ///     Creates a clone the data point.
    /// </summary>
    /// <param name="source">source data point</param>
    /// <param name="overrideUnit">Unit that overrides the original</param>
    public InputDataPoint(InputDataPoint source, IUnitInfo overrideUnit) :
        base(source.OwnValue,
            source.Qualifier,
            overrideUnit,
            source.MinValue,
            source.MinQualifier,
            source.MaxValue,
            source.MaxQualifier)
    {
        // The source's metadata and descriptor entries are appended, not cloned.
        EndpointPath = source.EndpointPath;

        foreach (var tData in source.MetaData)
            MetaData.Add(tData);

        foreach (var desc in source.Descriptors)
            Descriptors.Add(desc);
    }

    /// <summary>
    ///     Creates an empty input data point without any value
    /// </summary>
    public InputDataPoint()
    {
    }

    /// <summary>
    ///     Name of the endpoint provided by the input data reading.
    /// </summary>
    public string EndpointPath { get; set; }

    /// <summary>
    /// Readonly fixes only the list instances. Their contents stay mutable and are never replaced.
    /// </summary>
    public readonly List<LabeledData> Descriptors = new ();
    public readonly List<TextData> MetaData = new ();

    /// <summary>
    /// Replaces the values, qualifiers and unit only. EndpointPath, Descriptors and MetaData keep
    /// their current contents.
    /// </summary>
    public void SetData(ToolboxData other)
    {
        MinValue = other.MinValue;
        MaxValue = other.MaxValue;
        OwnValue = other.OwnValue;
        MinQualifier = other.MinQualifier;
        MaxQualifier = other.MaxQualifier;
        Qualifier = other.Qualifier;
        SetUnit(other.Unit);
    }
}
