namespace RENDALOR.MolGraph
{
    /// <summary>
    /// Molecule that uses clipping sequence.
    /// </summary>
	public abstract class SpecialMolecule : Molecule {
		protected SpecialMolecule() {
        }

		/// <summary>
		/// Appends " |" to the base SMILES, so "CCO" becomes "CCO |".
		/// </summary>
		public override string DayligthSMILES {
			get {
				return base.DayligthSMILES + " |";
			}
		}
	}
}
