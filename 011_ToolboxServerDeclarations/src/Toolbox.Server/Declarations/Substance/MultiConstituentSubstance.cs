/*
 * Presents a registered substance's composition as one indexable, enumerable sequence of
 * structures. Constituents come first, then additives, then impurities, and both the enumerator
 * and the indexer keep this order, so the i-th enumerated item is this[i]. The three list
 * properties cast each category's components to IStructure and build a new list on every read.
 * Count returns the composition's ComponentsCount instead of summing the three categories.
 */
using Toolbox.General.Substance;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Chemical;

namespace RENDALOR.Toolbox.Server.Declarations.Substance
{
    public class MultiConstituentSubstance:RegisteredSubstance, IStructureSet, IEnumerable<IStructure>
    {
        //general constructor for complex substance with CAS number, SMILES and substance type only
        public MultiConstituentSubstance(int cas, Smiles smiles, SubstanceType subtype) : base(cas, smiles, subtype)
        {

        }

        public override string ToString()
        {
            return string.Format("MultiConstituentSubstance; CAS={0}; SMILES={1}; Components={2}; Id={3}", Cas, RSmiles, ComponentsCount, UniqueId);
        }

        public IEnumerator<IStructure> GetEnumerator()
        {
            // The items are copied into a new list before enumerating, so later changes to
            // Composition do not affect an enumeration already under way; a component that is not
            // an IStructure makes the cast throw.
            List<IStructure> items = new List<IStructure>(Composition.Constituents.Select(x => x.Component).Cast<IStructure>());
            items.AddRange(Composition.Additives.Select(x => x.Component).Cast<IStructure>());
            items.AddRange(Composition.Impurities.Select(x => x.Component).Cast<IStructure>());
            return items.GetEnumerator();
        }

        /// <summary>
        /// constituents, shortcut 
        /// </summary>
        public IReadOnlyList<IStructure> Constituents => Composition.Constituents.Select(x => x.Component).Cast<IStructure>().ToList();
        /// <summary>
        /// additives, shortcut
        /// </summary>
        public IReadOnlyList<IStructure> Additives => Composition.Additives.Select(x => x.Component).Cast<IStructure>().ToList();
        /// <summary>
        /// impurities, shortcut
        /// </summary>
        public IReadOnlyList<IStructure> Impurities => Composition.Impurities.Select(x => x.Component).Cast<IStructure>().ToList();

        /// <summary>
        /// The non-generic enumerator delegates here, so it gives the same order and the same copy.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count => Composition.ComponentsCount;

        /// <summary>
        /// Each branch subtracts the sizes of the earlier categories. For example, with 2
        /// constituents and 3 additives, index 4 maps to Additives[2] and index 5 maps to
        /// Impurities[0].
        /// </summary>
        public IStructure this[int index] {
            get
            {
                //A, continuously constituents
                if (index < Composition.Constituents.Count())
                {
                    return (IStructure)Composition.Constituents[index].Component;
                } //B, continuously additives
                else if(index < (Composition.Constituents.Count() + Composition.Additives.Count()))
                {
                    return (IStructure)Composition.Additives[index-Composition.Constituents.Count()].Component;
                }//C, continuously impurities
                else if(index < (Composition.Constituents.Count()+Composition.Additives.Count() + Composition.Impurities.Count()))
                {
                    return (IStructure)Composition.Impurities[index - (Composition.Constituents.Count()+Composition.Additives.Count())].Component;
                }
                else
                {
                    // This is reached when the index is at or past the combined size of all three
                    // categories.
                    throw new ArgumentOutOfRangeException("index:" + index);
                }
            }
        }
    }
}
