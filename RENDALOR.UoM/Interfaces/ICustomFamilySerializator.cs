using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// Makes custom families from scale declarations.
    /// </summary>
    public interface ICustomFamilySerializator
    {
        ICustomFamily FromScaleDeclaration(ScaleDeclaration declaration);
    }
}
