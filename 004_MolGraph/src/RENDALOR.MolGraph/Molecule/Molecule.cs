/*
 * Molecule graph adding nothing but an empty constructor to AtomAdjacentContainer, which supplies
 * its behaviour.
 */
using System;
using RENDALOR.MolGraph.Declarations.Collections;

namespace RENDALOR.MolGraph
{
    /// <summary>
    /// Molecule graph.
    /// </summary>
    [Serializable]
    public class Molecule : AtomAdjacentContainer
    {
        public Molecule()
        {
        }
    }
}
