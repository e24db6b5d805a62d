namespace RENDALOR.UoM.Interfaces.CustomTransformation
{
    /// <summary>
    /// Serializer of custom transformations between families (offered by the units module).
    /// </summary>
    public interface ICustomTransformJsonSerializator
    {
    }
}
