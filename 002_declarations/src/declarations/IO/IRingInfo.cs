using System.Collections.Generic;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Class used to inforamtion about count of rings (even if there are more than 1 ring)
    /// and sizes of rings.
    /// </summary>
    public interface IRingInfo : System.ICloneable
    {
        /// <summary>
        /// Retursn number of shortesth paths that are ringsm in a molecule.
        /// </summary>
        int CountOfRings { get; }

        /// <summary>
        /// Represents whenever there is not any ring record incorrectly setted in a molecule.
        /// </summary>
        bool Initialized { get; }
        

        /// <summary>
        /// Indexes of the recorded rings, as taken by OnThisCycle.
        /// </summary>
        IEnumerable<int> RingIndexes { get; }

        /// <summary>
        /// gets the size of the smallest ring.
        /// </summary>
        int MinimumSize { get; }

        /// <summary>
        /// Computes an array of "rings sizes".
        /// </summary>
        /// <returns></returns>
        IEnumerable<int> RingsSizes();

        /// <summary>
        /// Determines wheter there is a path of n members that is ring.
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        bool HasNMemberRing(int n);

        /// <summary>
        /// Determines wheter there are/n't ring/s paths that are truly rings (SSSR).
        /// </summary>
        /// <param name="rings"></param>
        /// <returns></returns>
        bool ParticipateInRings(int rings);

        /// <summary>
        ///  Determines wheter neighbour in ringSystem[ringIndex][index] is or isn't's on cycle.
        /// </summary>
        /// <param name="ringIndex"></param>
        /// <returns></returns>
        bool OnThisCycle (int ringIndex);

      
    }
}
