using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Exceptions;

namespace RENDALOR.MolGraph.SMILES.Data
{
    public class CycleConnectInfo<T>
    {
        /// <summary>
        /// Stores the connection cycle
        /// </summary>
        public T Link { get; set; }

        /// <summary>
        /// The order of connection for a cycle
        /// </summary>
        /// <example>In C2CC2 - The link will be 1,3</example>
        public int LinkOrder { get; set; }

        /// <summary>
        /// The stores the atom which is connected if the cycle breaks
        /// </summary>
        public IEditableConnectedAtom ToNode { get; set; }

        /// <summary>
        /// Getting the bond type for cyclic information, not sure if we need it
        /// </summary>

        public BondType Bond { get; set; }


        /// <summary>
        /// Bond None means "not yet set". StoreCycleInfo rejects any record still in this state.
        /// </summary>
        public CycleConnectInfo()
        {
            ToNode = null;
            Bond = BondType.None;
        }
    }

    /// <summary>
    /// This tracks open ring-closure numbers during parsing, plus a per-atom counter that assigns
    /// each opening its link order.
    /// </summary>
    public class CycleParseStack<T> where T : IEditableAtomLink
    {
        private Dictionary<int, CycleConnectInfo<T>> _cycleStack;
        private Dictionary<IEditableConnectedAtom, int> _nodeCycleConnectivity;


        public IEnumerable<IEnumerable<CycleConnectInfo<T>>> CyclicNodesToConnect()
        {
            // The list is null until the first StoreCycleInfo call, which yields an empty sequence
            // rather than null.
            if (_reconnectList == null)
            {
                return Enumerable.Empty<IEnumerable<CycleConnectInfo<T>>>();
            }
            // This yields one group per atom, each sorted by LinkOrder. The order of the groups
            // follows dictionary enumeration.
            return _reconnectList.Select(x => x.Value.OrderBy(y => y.LinkOrder));
        }


        /// <summary>
        /// This is true when no ring number is currently open.
        /// </summary>
        public bool IsEmpty() { return (!_cycleStack.Any()); }


        public string GetUnclosedCycles()
        {
            // For example, open rings 1 and 3 give "1;3".
            return string.Join(";", _cycleStack.Keys);
        }


        public CycleParseStack()
        {
            _cycleStack = new Dictionary<int, CycleConnectInfo<T>>();
            _nodeCycleConnectivity = new Dictionary<IEditableConnectedAtom, int>();
        }

        /// <summary>
        /// <para>Check is the stack is containing a particalur cycle connectivity</para>
        /// </summary> 
        /// <param name="index">Getting the index of it</param>
        /// <returns>Boolean to check if the cycle is containing it or not</returns>
        public bool ContainsCycleIndex(int index)
        {
            return _cycleStack.ContainsKey(index);
        }

        /// <summary>
        /// <para>Add the the cycle open with its connectivity to stack</para>
        /// </summary>
        /// <param name="cycle">Removes the cyclic bond</param>
        /// <param name="link">Information on the connectivity with node information</param>
        public void AddCycle(int cycle, T link)
        {
            int currCnt;
            // An atom's first opening takes its current link count as the order, and each later
            // opening adds one. For example, an atom with 2 links that opens two rings gets orders
            // 2 and 3.
            if (_nodeCycleConnectivity.TryGetValue(link.ToAtom, out currCnt))
            {
                currCnt++;
            }
            else
            {
                currCnt = link.ToAtom.Links.Count;
            }
            _nodeCycleConnectivity[link.ToAtom] = currCnt;
            // Dictionary.Add throws if this ring number is already open, so callers must check
            // ContainsCycleIndex first.
            _cycleStack.Add(cycle, new CycleConnectInfo<T> { Link = link, LinkOrder = currCnt });
        }

        /// <summary>
        /// <para>Get the link with cyclic information in the form of <see cref="CycleConnectInfo{T}"/></para>
        /// </summary>
        /// <param name="index">index for the data referred</param>
        /// <returns>Link containing the link open by the cyclic bond, not sure if i need to remove the bond information</returns>
        public CycleConnectInfo<T> GetLink(int index)
        { return _cycleStack[index]; }

        /// <summary>
        /// <para>Remove the cycle link from the cycle connection stack</para>
        /// </summary>
        /// <param name="index">index for the data reffered</param>
        public void Remove(int index)
        {
            // Removing an absent index does nothing. The atom's order counter is not decremented.
            _cycleStack.Remove(index);
        }


        /// <summary>
        /// It stores the whole atom with the cyclic bond information
        /// </summary>

        public Dictionary<IEditableConnectedAtom, List<CycleConnectInfo<T>>> _reconnectList;


        public void StoreCycleInfo(CycleConnectInfo<T> cycleInfo)
        {
            if (_reconnectList == null)
                _reconnectList =
                    new Dictionary<IEditableConnectedAtom, List<CycleConnectInfo<T>>>();

            // The dictionary is created before this check, so a rejected record still leaves it
            // allocated.
            if (cycleInfo.Bond == BondType.None)
                throw new Exception();

            List<CycleConnectInfo<T>> temp;
            // Records are grouped by the link's target atom.
            if (!_reconnectList.TryGetValue(cycleInfo.Link.ToAtom, out temp))
            {
                temp = new List<CycleConnectInfo<T>>();
                _reconnectList[cycleInfo.Link.ToAtom] = temp;
            }

            temp.Add(cycleInfo);
        }
    }

}
