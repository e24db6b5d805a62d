using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.ListCreateOptions
{
    /// <summary>
    /// How the chemicals of several lists are combined into one.
    /// </summary>
    [DataContract]
    public enum LogicalOperation
    {
        [EnumMember]
        Union,
        [EnumMember]
        Intersection,
        [EnumMember]
        Difference
    }

    /// <summary>
    /// An action kept with the document when it is saved.
    /// </summary>
    public interface IPersistAction
    {
    }

    /// <summary>
    /// A saved action that created a chemical list.
    /// </summary>
    public interface IPersistListCreateAction : IPersistAction
    {
    }
}
