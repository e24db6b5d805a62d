namespace RENDALOR.Queries.Definitions.DataQuery.Reliability.ResultTypes
{
    /// <summary>A scale the found data are given in.</summary>
    public class ScaleResult
    {
    }

    /// <summary>How the metadata of the found data vary.</summary>
    public class MetaDataVariation
    {
    }

    /// <summary>How the qualifiers of the found data vary.</summary>
    public class QualifierVariation
    {
    }

    /// <summary>How complete the format of the found data is.</summary>
    public class DataFormatCompletness
    {
    }

    /// <summary>A group of categorical data.</summary>
    public class CategoricalDataGroupResult
    {
    }
}
