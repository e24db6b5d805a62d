/*
 * Applies to sulfur the same charge rewrites that PhsophorDativeBond applies to phosphorus, except
 * that the splitting branch targets a double bond to oxygen instead of carbon. Modify checks every
 * atom with AnalyseAtom and sends the accepted ones to DefineCharges. UnifySulfor decides whether
 * sulfur that is already charged is examined.
 */
using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using System.Linq;

namespace RENDALOR.MolGraph.Normalization
{
    public class SulforDativeBond : ModifierBaseImplcs, IModifyAtomAdjacent
    {
        public bool DecrementHydrogens { get; }
        public bool UnifySulfor { get; }
        public bool AllowDisconectAtoms { get; }

        private     static readonly BondType[] BondTypes = new BondType[] { BondType.Single, BondType.Double, BondType.DoubleD };

        public SulforDativeBond(bool worksOnDefinedMolecule, bool allowDisconectAtoms,bool unifySulfor)
            : base("Sulfor.Covalence.To.DativeBond",1)
        {
            DecrementHydrogens = worksOnDefinedMolecule;
            UnifySulfor = unifySulfor;
            AllowDisconectAtoms = allowDisconectAtoms;
        }

        /// <summary>
        /// Only sulfur passes. A UsedCovalentBondsCode of 8 always passes. A code of 6 passes only
        /// for Positive sulfur with UnifySulfor on. With UnifySulfor off, any charged sulfur fails.
        /// </summary>
        public bool AnalyseAtom(IEditableConnectedAtom atom)
        {
            if(atom.Element !=ChemicalElement.SULFUR)
                return false;
            else if(!UnifySulfor && atom.Charge!=0)
                return false;
            switch (atom.UsedCovalentBondsCode())
            {
                case 6:
                    return UnifySulfor && atom.Charge == Declarations.AtomQualifiers.Charges.Positive;
                case 8:
                    return true;
            }
            return false;
        }

        private bool DefineCharges(IEditableConnectedAtom atom)
        {
            if (atom.Charge == Declarations.AtomQualifiers.Charges.Positive)
            {
                // The first negative neighbour decides. For an N, C or S partner the bond is
                // raised and both atoms become Neutral, while an Unknown raised bond returns false
                // with nothing changed.
                var bond = atom.Links.FirstOrDefault(x => x.ToAtom.Charge.IsNegative());
                if(bond !=null && (bond.ToAtom.Element == ChemicalElement.NITROGEN ||
                   bond.ToAtom.Element == ChemicalElement.CARBON ||
                   bond.ToAtom.Element == ChemicalElement.SULFUR))
                {
                    BondType newbond = bond.Bond.IncrementBond();
                    if (newbond == BondType.Unknown)
                        return false;
                    atom.SetBond(bond.ToAtom, newbond);

                    bond.ToAtom.Charge = Declarations.AtomQualifiers.Charges.Neutral;
                    atom.Charge = Declarations.AtomQualifiers.Charges.Neutral;
                }

            }
            else if (atom.Links.Count == 3)
            {
                // Matches only while the sulfur is neutral. For example, a neutral three-link
                // sulfur with S=O becomes S-O single, with the O Negative and the S Positive.
                var bond = atom.Links.FirstOrDefault(x => x.ToAtom.Element == ChemicalElement.OXYGEN && x.Bond == BondType.Double && atom.Charge.IsNeutral());
                if (bond != null)
                {
                    var newbondType = bond.Bond.DecrementBond();
                    atom.SetBond(bond.ToAtom, newbondType);
                    bond.ToAtom.Charge = Declarations.AtomQualifiers.Charges.Negative;
                    atom.Charge = Declarations.AtomQualifiers.Charges.Positive;
                }
            }

            // This line is reached whether or not either branch changed anything. So
            // Modify(AtomAdjacent) returns true for every accepted atom, unless the raised bond
            // was Unknown.
            return true;
        }


        public override void Modify(IEditableAtomsGraph container)
        {
            foreach(var atom in container)
            {
                if(AnalyseAtom(atom))
                    DefineCharges(atom);
            }
        }


        public override string Description()
        {
            return "Transforms Nitrogen V5 to V4+";
        }

        public bool Modify(AtomAdjacent atom) => AnalyseAtom(atom) && DefineCharges(atom);

    }
}
