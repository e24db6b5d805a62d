/*
 * Names a scaffold atom and the fragment atom that takes its place during merging.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Tools.Merge
{
    public class MergePair
    {
        public IEditableConnectedAtom ScaffoldAtom { get; set; }
        public IEditableConnectedAtom FragmentAtom { get; set; }
    }
}
