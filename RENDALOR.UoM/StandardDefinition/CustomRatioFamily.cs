/*
 * Turns a user's ratio scale declaration into a ratio family whose InvCode is the declaration's
 * identity as 32 hex digits. It keeps the declaration so it can hand back a fresh copy, and
 * records the declaring fields as JSON in DefiningContent.
 */
using Newtonsoft.Json;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace RENDALOR.UoM.StandardDefinition
{
    /// <summary>
    /// A ratio family declared by a user scale: its base unit (and logarithms of it).
    /// </summary>
    public class CustomRatioFamily : RatioFamily, IRatioFamily
    {
        private readonly RatioScaleDeclaration _declaration;

        /// <summary>
        /// A null base unit becomes the empty string, which the base constructor still registers as
        /// the factor-1 unit.
        /// </summary>
        public CustomRatioFamily(RatioScaleDeclaration declaration)
            : base(declaration.Name, declaration.FamilyGroup, declaration.Identity, declaration.BaseUnit ?? string.Empty,
                declaration.Identity.ToString("N"))
        {
            _declaration = declaration;
            DefiningContent = JsonConvert.SerializeObject(new { Kind = "Ratio", declaration.Name, declaration.FamilyGroup, declaration.Identity, declaration.BaseUnit });
        }

        public string DefiningContent { get; }

        public override ScaleDeclaration GetDeclaration()
        {
            return new RatioScaleDeclaration
            {
                FamilyGroup = _declaration.FamilyGroup, Identity = _declaration.Identity, Name = _declaration.Name, BaseUnit = _declaration.BaseUnit
            };
        }
    }
}
