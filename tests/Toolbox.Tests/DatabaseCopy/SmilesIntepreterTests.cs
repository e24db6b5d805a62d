/*
 * Exercises the interpreter on its own, built with new rather than taken from a container:
 * unification to one canonical form, splitting and detecting mixtures, inorganic and total-charge
 * checks, stereo detection and conversion to Kekulé form.
 */
using System.Linq;
using RENDALOR.Toolbox.ServiceImplement;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The SMILES interpreter the copier's start-up registers (job D1), over MolGraph.</summary>
    public class SmilesIntepreterTests
    {
        private readonly ToolboxSmilesIntepreter _intepreter = new ToolboxSmilesIntepreter();

        [Fact]
        public void D1_SmilesIntepreterTellsWhatAStructureIsMadeOf()
        {
            Assert.Equal("CCO", _intepreter.Unify("OCC"));
            // Sorted first, so the check holds whatever order the parts come back in.
            Assert.Equal(new[] { "CCO", "O" }, _intepreter.SmilesToMixture("OCC.O").OrderBy(x => x));
            Assert.True(_intepreter.IsMixture("OCC.O"));
            Assert.False(_intepreter.IsMixture("OCC"));

            Assert.True(_intepreter.IsInorganic("OS(=O)(=O)O"));
            Assert.False(_intepreter.IsInorganic("OCC"));
            Assert.Equal(1, _intepreter.TotalCharge("[NH4+]"));
            // Acetate's minus one and sodium's plus one sum to zero.
            Assert.Equal(0, _intepreter.TotalCharge("CC(=O)[O-].[Na+]"));

            Assert.True(_intepreter.ContainsStereo("C[C@@H](N)C(=O)O"));
            Assert.False(_intepreter.ContainsStereo("CC(N)C(=O)O"));

            Assert.DoesNotContain('c', _intepreter.ToKekuleForm("c1ccccc1O"));
        }
    }
}
