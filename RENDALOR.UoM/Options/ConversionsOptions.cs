using RENDALOR.UoM.Interfaces.SmoothConvert;

namespace RENDALOR.UoM.Options
{
    /// <summary>
    /// The user's conversion settings (preferred units and families), kept in the options as JSON.
    /// Read back with <c>JsonConvert.DeserializeObject&lt;ConversionsOptions&gt;</c> and the
    /// <see cref="RENDALOR.UoM.Interfaces.IFamilyGroup"/> as the serializer's <c>Context</c>.
    /// </summary>
    public class ConversionsOptions : ConversionCollection
    {
    }
}
