/*
 * Runs a recursive depth-first walk over the atoms of a molecule. It keeps one T record per atom,
 * created when the traversal is built and handed to every callback for that atom. An atom is
 * entered only if canVisit accepts it. Then visit and beforeVisit run on it, each neighbour for
 * which next returns true is walked in turn, and afterVisit runs last.
 */
using System;
using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations;
namespace RENDALOR.MolGraph.Algorithms.LANLAREL
{
    public class LANLARELTraversal<T> where T : NodeVisitor 
    {
        readonly NodeHelper<IConnectedAtom, T> _visitor;

        readonly Action<IConnectedAtom, T> _initialiazer;
        readonly Func<IConnectedAtom, T, bool> _canvisit;
        readonly Action<IConnectedAtom, T> _beforeVisit;
        readonly Action<IConnectedAtom, T> _visit;
        readonly Action<IConnectedAtom, T> _afterVisit;
        readonly Func<IConnectedAtom, T, bool> _next;

        bool Visit(IConnectedAtom node, T visitorInfo)
        {
            return visitorInfo.Visit();
        }
        bool CanVisit(IConnectedAtom node, T visitorInfo)
        {
            return visitorInfo.CanVisit();
        }
        void AfterVisit(IConnectedAtom node, T visitorInfo)
        {
        }
        bool BeforeVisit(IConnectedAtom node)
        {
            return true;
        }
        void Initialiazer(IConnectedAtom node, T value)
        {
        }
        /// <summary>
        /// Runs first in both public constructors, so every atom already has its record before any
        /// delegate or the initializer touches it. Activator.CreateInstance needs T to have a
        /// public parameterless constructor.
        /// </summary>
        LANLARELTraversal(IEditableAtomsGraph molecule)
        {
            _visitor = new NodeHelper<IConnectedAtom, T>();
            foreach (var atom in molecule)
            {
                var type = typeof(T);
                _visitor.Add(atom, (T)Activator.CreateInstance(type));
            }
        }
        /// <summary>
        /// Here visit and canVisit defer to the record's own methods, afterVisit does nothing, and
        /// no initializer is run on the records.
        /// </summary>
        public LANLARELTraversal(IEditableAtomsGraph molecule, Func<IConnectedAtom, T, bool> next,
            Action<IConnectedAtom, T> beforeVisit) : this(molecule)
        {
            _next = next;
            _beforeVisit = beforeVisit;
            _visit = (node, info) => Visit(node, info);
            _canvisit = CanVisit;
            _afterVisit = AfterVisit;
            _initialiazer = Initialiazer;
        }

        public LANLARELTraversal(IEditableAtomsGraph molecule, Func<IConnectedAtom, T, bool> next,
            Func<IConnectedAtom, T, bool> canVisit, Action<IConnectedAtom, T> initialiazer
            , Action<IConnectedAtom, T> visit, Action<IConnectedAtom, T> beforeVisit, Action<IConnectedAtom, T> afterVisit) : this(molecule)
        {
            _initialiazer = initialiazer;
            _next = next;
            _visit = visit;
            _canvisit = canVisit;
            _afterVisit = afterVisit;
            _beforeVisit = beforeVisit;
            foreach (var atom in molecule)
            {
                _initialiazer(atom, _visitor.GetInfo(atom));
            }
        }

        /// <summary>
        /// Nothing here marks an atom as seen, so on a ring the walk ends only when canVisit or
        /// next rejects an atom already handled.
        /// </summary>
        public void LANLAREL(IConnectedAtom node)
        {
            var info = _visitor.GetInfo(node);
            if (!_canvisit(node, info)) return;
            _visit(node, info);
            _beforeVisit(node, info);
            foreach (var link in node.Links)
            {
                // next is given the neighbour and the neighbour's own record, not the current
                // atom's.
                if (_next(link.ToAtom, _visitor.GetInfo(link.ToAtom)))
                {
                    LANLAREL(link.ToAtom);
                }
            }
            _afterVisit(node, info);
        }
    }
}
