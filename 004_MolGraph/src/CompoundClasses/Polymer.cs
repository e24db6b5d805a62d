/*
 * Polymer variant of a special molecule: its Daylight SMILES gets the label appended, and its
 * Oasis SMILES is wrapped in square brackets.
 */
namespace RENDALOR.MolGraph
{
    public class Polymer : SpecialMolecule
    {

		public override string DayligthSMILES => base.DayligthSMILES + Label;

		public override string OasisSMILES => "[" + base.OasisSMILES + "]";

		public static readonly string Label = "Polymer";
	}
}
