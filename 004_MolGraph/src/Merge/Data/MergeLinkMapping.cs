/*
 * Pairs a scaffold bond with the fragment bond that replaces it.
 */
namespace RENDALOR.MolGraph.Tools.Merge.Data
{
    class MergeLinkMapping
    {
        public MergeLinkInfo ScaffoldLink { get; set; }
        public MergeLinkInfo FragmentLink { get; set; }
    }
}
