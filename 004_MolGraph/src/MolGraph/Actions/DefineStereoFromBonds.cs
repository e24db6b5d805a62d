#region Using Directives
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using static RENDALOR.MolGraph.Declarations.BondType;


#endregion

namespace RENDALOR.MolGraph.Stereo
{
    /// <summary>
    /// Defines Stereochemistry from 2d Depictions
    /// </summary>
    public static class DefineStereoFromBonds
    {
        /// <summary>
        /// <para>
        /// Input: Container with 3D Depiction of Atoms and Up/Down bonds between relevant atoms of the container 
        /// which is needed to define stereochemistry 
        /// </para>
        /// <para>
        /// Result: The Parity property of chiral atoms is set: 
        /// <see cref="AtomQualifiers.Parity.Clockwiese"/> and  
        /// <see cref="AtomQualifiers.Parity.Counter_Clockwises"/> or 
        /// <see cref="AtomQualifiers.Parity.Unspecified"/>
        /// </para>
        /// </summary>
        ///<param name="container"> <see cref="IEditableAtomsGraph"/></param>
        public static void DefineParityFromBonds(this IEditableAtomsGraph container)
        {
            // Candidates are atoms with at least one Up or Down bond and three or more links; all
            // other atoms keep their current parity.
            var chirConnectedAtoms = container.Where(x => (x.Links.Any(y => y.Bond.Is(BondType.Down, BondType.Up)) && x.Links.Count >= 3)).ToList();

            foreach (var node in chirConnectedAtoms)
            {
                // StereoModel sorts the neighbours by atom number, so the parity it returns refers
                // to that order.
                var stereo = new StereoModel(node);

                var stereoType = stereo.DefineStereo();

                node.Parity = stereoType;
            }


        }

        /// <summary>
        /// <para>Input: Container with parity property set for <see cref="IConnectedAtom"/>
        /// to define stereochemistry.
        /// </para>
        /// <para>
        /// Result: Double bond stereo parity of atoms that are incorrectly bonded is reset to
        /// <see cref="AtomQualifiers.Parity.Unspecified"/>, then up/down bonds are cleared and stereo is adjusted
        /// </para>
        /// </summary>
        ///<param name="container"> <see cref="IEditableAtomsGraph"/></param>
        public static void DefineUpDownFromBonds(this IEditableAtomsGraph container)
        {

            // Cleanup incorrect double bond parity, reset to unspecified parity
            foreach (var x in container)
            {
                // Only double-bond stereo parity is checked; an atom that also carries a triple or
                // aromatic bond loses it.
                if (Declarations.AtomQualifiers.ParityExtensions.IsDoubleStereo(x.Parity))
                {
                    if (x.Links.Any(y => y.Bond.Is(Triple, Aromatic)))
                        x.Parity = Declarations.AtomQualifiers.Parity.Unspecified;
                }
            }



            // The && short-circuits, so StereoAdjust runs only when ClearUpDnBonds returns true.
            var chirality = StereoHelper.ClearUpDnBonds(container) && StereoHelper.StereoAdjust(container);
        }


        /// <summary>
        /// Order matters: parity is read from the Up/Down bonds, which the second step clears
        /// according to its summary.
        /// </summary>
        public static void DefineStereoTypes(this IEditableAtomsGraph container)
        {
            DefineParityFromBonds(container);
            DefineUpDownFromBonds(container);

        }



        public static void InvertTetrahedralBonds(this IEditableAtomsGraph container)
        {
            foreach (var node in container)
            {
                foreach (var link in node.Links)
                {
                    // Only tetrahedral stereo bonds are flipped; every other bond type is left as
                    // it is.
                    if (link.Bond.IsTetraedralStereo())
                        link.SetBond(link.Bond.Invert());
                }
            }
        }


    }
}
