using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.Substance.Set;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;

namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{
    public class TautomerizedSubstance : RegisteredSubstance, RENDALOR.Toolbox.Interfaces.Chemicals.IStructureSet
    {
        /// <summary>
        /// If this instance of tautomeric structure has been generated from existing
        /// registered structure, this property returns that registered parent.
        /// </summary>
        public Guid OriginId { get; private set; }

        public TautoSet Tautomers
        {
            get;
            protected set;
        }

        public override string ToString()
        {
            return $"TautomerizedSubstance; CAS={Cas}; SMILES={this.RSmiles}; Components={ComponentsCount}; Id={UniqueId}";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TautomerizedSubstance"/> class.
        /// </summary>
        /// <param name="parentSubstance">Base substance on which this instance is based</param>
        /// <param name="smiles">Set of SMILES codes that are tautomers of the substance defined by <paramref name="parentSubstance"/> parameter.</param>
        public TautomerizedSubstance(RegisteredSubstance parentSubstance, TautoSet smiles)
            : base((int)parentSubstance.Cas, parentSubstance.Smiles, parentSubstance.SubstanceType)
        {
            Tautomers = smiles;
            OriginId = parentSubstance.Id;
        }


        public override void FillKeyData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
        {
            sBuilder.Append(Cas.Value);
            // The key uses the tautomer SMILES in the set's enumeration order, so the same
            // tautomers in another order give a different key and hash.
            List<string> tautomers = ((IEnumerable<IStructure>)this.Tautomers).Select(x => ((ITypedChemical)x).RSmiles).ToList();
            sBuilder.Append(string.Join(",", tautomers));
            sBuilder.Append(SubstanceTypeTB);
        }


        public override void FillFullData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
        {
            // The full data is the same as the key data.
            FillKeyData(sBuilder, structKeySelector);
        }

        public override Guid Hash
        {
            get
            {
                // Guid.Empty means the hash is not yet computed, so it is computed once and
                // cached. The selector returns null, which works because FillKeyData never reads
                // it.
                if (HashedSubstance.Equals(Guid.Empty))
                {
                    HashedSubstance = ComputeHash(x => null);
                }

                return HashedSubstance;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<IStructure> GetEnumerator()
        {
            // Components take precedence over the tautomers. The tautomers are enumerated only
            // when there is no composition or it is empty.
            if (Composition == null || Composition.ComponentsCount == 0)
                return Tautomers.GetEnumerator();

            // Casting through object defers the check, so a component that is not an IStructure
            // throws only during enumeration.
            return Composition.Components.SelectMany(x => x.Value).Select(y => (IStructure)(object)y.Component).GetEnumerator();            
        }





    }
}
