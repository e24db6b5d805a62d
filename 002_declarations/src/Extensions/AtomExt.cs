using RENDALOR.MolGraph.Declarations;
using System.Linq;

namespace RENDALOR.MolGraph.Declarations.Extesions
{
    /// <summary>
    /// Extensions over IAtom type.
    /// </summary>
    public static class AtomExt
    {
        /// <summary>
        /// Returns the AtomLink of a given atom that aims to a given atom
        /// </summary>
        /// <param name="atom">The origin atom</param>
        /// <param name="withAtom">the target atom</param>
        /// <returns></returns>
        public static IAtomLink GetLink(this IConnectedAtom atom, IConnectedAtom withAtom) => atom.Links.FirstOrDefault(x => x.ToAtom == withAtom);

        /// <summary>
        /// Returns the AtomLink of a given atom that aims to a given atom
        /// </summary>
        /// <param name="atom">The origin atom</param>
        /// <param name="withAtom">the target atom</param>
        /// <returns></returns>
        public static IEditableAtomLink GetLink(this IEditableConnectedAtom atom, IEditableConnectedAtom withAtom) => atom.Links.FirstOrDefault(x => x.ToAtom == withAtom);

        /// <summary>        
        /// Return the BondType of the bond the atom has with some other atom
        /// </summary>
        /// <param name="atom">Origin atom</param>
        /// <param name="node">The target atom</param>
        /// <returns>BondType.Unspecified if no bond with the atom given</returns>
        /// <remarks>Usually called because you know the atom you want. It returns None only if the bondtype is stored.</remarks>
        public static BondType BondWith(this IConnectedAtom atom, IConnectedAtom node)
        {
            // Only the first link to node is used. Both operands are interface-typed, so ==
            // compares references.
            var link = atom.Links.FirstOrDefault(x => x.ToAtom == node);
            // A missing link gives Unspecified. None is returned only when a link exists and
            // stores None.
            return link != null ? link.Bond : BondType.Unspecified;
        }

        /// <summary>
        /// Return the BondType of the bond the atom has with some other atom
        /// </summary>
        /// <param name="atom">Origin atom</param>
        /// <param name="node">The target atom</param>
        /// <param name="bond">The kind of bond to the atoms target. If result if false it returns none</param>
        /// <returns>False if not bond with the atom given</returns>
        public static bool HasBondWith(this IConnectedAtom atom, IConnectedAtom node, out BondType bond)
        {
            var link = atom.Links.FirstOrDefault(x => x.ToAtom == node);
            if (link == null)
            {
                // Unlike BondWith, a missing link reports None here, not Unspecified.
                bond = BondType.None;
                return false;
            }
            bond = link.Bond;
            // A link stored with BondType.None counts as no bond. The method returns false while
            // bond still holds None.
            return bond != BondType.None;
        }

        /// <summary>
        /// Return if the atom has a bond towards a other indicated atom.
        /// All atoms must be in the same graph
        /// </summary>
        /// <param name="atom">Origin atom</param>
        /// <param name="withAtom">Target atom</param>
        /// <returns></returns>

        public static bool HasBondWith(this IConnectedAtom atom, IConnectedAtom withAtom)
        {
            var link = atom.Links.FirstOrDefault(x => x.ToAtom == withAtom);
            // Same rule as the out overload: a link whose bond is None is not a bond.
            return link != null && link.Bond != BondType.None;
        }
    }
}
