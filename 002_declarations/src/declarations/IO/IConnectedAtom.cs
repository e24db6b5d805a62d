using RENDALOR.MolGraph.Declarations.Search;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// An atom placed in a graph: it adds position, links, ring and component data, and the hooks
    /// used for SMARTS matching.
    /// </summary>
    public interface IConnectedAtom: IAtom
    {
        Vector3D Position { get; set; }

        /// <summary>
        /// Number of node in Atom Container. Usully used for fast search in hashsets.
        /// </summary>
        int Number { get; }

        int BiConnectedComponent { get; }

        int ConnectedComponent { get; }

        IRingInfo RingInfo { get; }

        int UsedCovalentBonds();

        int UsedCovalentBondsCode();

        int FreeCovalentValence();

        int ValenceCalculated();

        /// <summary>
        /// The bonds leaving this atom. Each link names only the far atom.
        /// </summary>
        IReadOnlyList<IAtomLink> Links { get; }

        int IntParity();

        IEditableConnectedAtom CloneAtom();

        /// <summary>
        /// Create deep clone. 
        /// </summary>
        /// <param name="cloneNeighbors">If true all neighbors are cloned. Otherwise, only self atom is clonned </param>
        /// <returns></returns>
        IEditableConnectedAtom DeepClone(bool cloneNeighbors = false);

        /// <summary>
        /// Used in SMARTS match with specific atom
        /// </summary>
        /// <param name="match"></param>
        /// <returns>satisfied actual mapping </returns>
        IEnumerable<MatchState> SatisfiedMapping(MatchState match);

        /// <summary>
        /// The last check on a match state, as opposed to SatisfiedMapping, which yields many
        /// states.
        /// </summary>
        bool FinalSatisfiedMapping(MatchState match);

        bool CanMatchSpecificAtom(MatchState matchState);

        /// <summary>
        /// Used in SMARTS match with nonspecific atom
        /// </summary>
        /// <param name="matchState"></param>
        /// <returns> Checks nonspecific atom structure</returns>
        bool CanMatchNonspecificAtom(MatchState matchState);

        /// <summary>
        /// Yields the match states that pair this query atom with targetAtom, starting from
        /// matchState.
        /// </summary>
        IEnumerable<MatchState> GetMatchStates(IConnectedAtom targetAtom, MatchState matchState);

    }
}
