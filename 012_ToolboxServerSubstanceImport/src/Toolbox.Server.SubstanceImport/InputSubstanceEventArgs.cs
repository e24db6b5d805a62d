/*
 * Carries one inventory substance to an event handler, together with a flag telling whether the
 * import has finished; both values are set by the constructor.
 */
using System;

namespace Toolbox.Server.SubstanceImport
{
    public class InputSubstanceEventArgs : EventArgs
    {
        public bool ImportCompleted { get; private set; }

        public RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative.InventorySubstance2 Substance { get; protected set; }

        public InputSubstanceEventArgs(RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative.InventorySubstance2 substance, bool completed)
        {
            Substance = substance;
            ImportCompleted = completed;

        }




    }
}
