/*
 * Holds the delegate set for a walk over AtomAdjacent nodes. Its properties can be set only inside
 * the assembly, and its empty methods can serve as default callbacks.
 */
using System;
using RENDALOR.Math;
using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.LANLAREL
{
    public class LANLARELVisitor<T>
        where T : NodeVisitor

    {
        public Action<AtomAdjacent> NodeModifier { get; internal set; }
        public Func<AtomAdjacent, T, bool> Next { get; internal set; }
        public Func<AtomAdjacent, T, bool> Visit { get; internal set; }
        public Action<AtomAdjacent, T> AfterVisit { get; internal set; }
        public Action<AtomAdjacent, T> Initializator { get; internal set; }
        public void Dummy(AtomAdjacent node)
        {
        }

        public void DummyInit(AtomAdjacent node, T value)
        {
        }

        public void DefaultAfterVisit(AtomAdjacent node)
        {
        }
        public LANLARELVisitor(Func<AtomAdjacent, T, bool> next,
             Action<AtomAdjacent> nodeModifier)
        {
            Next = next;
            // A null modifier is replaced by the empty Dummy method, so NodeModifier can be
            // invoked without a null check; next is stored as given, even if null.
            NodeModifier = nodeModifier ?? new Action<AtomAdjacent>(Dummy);
        }
        public LANLARELVisitor(Func<AtomAdjacent, T, bool> next,
             Action<AtomAdjacent> nodeModifier, Action<AtomAdjacent, T> initialiazer,
            Func<AtomAdjacent, T, bool> visit, Func<AtomAdjacent, T> afterVisit)
        {
        }
    }
}
