using System;
using System.Collections.Generic;

namespace RENDALOR.UoM.Interfaces.ScaleDeclarations
{
    /// <summary>
    /// Declaration of a scale (unit family), as stored or exchanged with plug-ins.
    /// </summary>
    public abstract class ScaleDeclaration
    {
        public string FamilyGroup { get; set; }

        public Guid Identity { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Quantitative scale with a base unit.
    /// </summary>
    public class RatioScaleDeclaration : ScaleDeclaration
    {
        public string BaseUnit { get; set; }
    }

    /// <summary>
    /// Scale of labels.
    /// </summary>
    public abstract class QualitativeScaleDeclaration : ScaleDeclaration
    {
        public List<string> Labels { get; set; }
    }

    /// <summary>
    /// Unordered labels.
    /// </summary>
    public class NominalScaleDeclaration : QualitativeScaleDeclaration
    {
    }

    /// <summary>
    /// Ordered labels.
    /// </summary>
    public class OrdinalScaleDeclaration : QualitativeScaleDeclaration
    {
    }
}
