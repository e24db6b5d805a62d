using Toolbox.Declarations;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Metabolism
{
    // Description of the metaboliser
    public interface IToolboxMetaboliser : IToolboxObject
    {
        bool IsObserved { get; }

        // metabolite name
        string ProductName { get; }

        // returns number of alternatives - for EACH transformation for a bond return one
        int AlternativeMetabolisms(RENDALOR.Toolbox.Interfaces.Control.IWorkBasket target);

        /// <param name="target">Molecule to metabolise</param>
        /// <param name="alternativeMetabolism">alternative metabolism, 0-alternatives-1</param>
        /// <returns>Metabolism result</returns>
        MetabolismResult Metabolize(RENDALOR.Toolbox.Interfaces.Control.IWorkBasket target, int alternativeMetabolism = 0);

    }
}
