using System;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace RENDALOR.UoM.StandardDefinition
{
    /// <summary>
    /// Makes the family of a scale declaration: a ratio family, or an ordinal or nominal family of labels.
    /// </summary>
    public class CustomFamilySerializator : ICustomFamilySerializator
    {
        public ICustomFamily FromScaleDeclaration(ScaleDeclaration declaration)
        {
            switch (declaration)
            {
                case null:
                    return null;
                case RatioScaleDeclaration ratio:
                    return new CustomRatioFamily(ratio);
                case QualitativeScaleDeclaration qualitative:
                    return new QualitativeFamily(qualitative);
                default:
                    throw new ArgumentException("Unknown scale: " + declaration);
            }
        }
    }
}
