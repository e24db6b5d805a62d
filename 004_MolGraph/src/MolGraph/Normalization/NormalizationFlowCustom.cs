/*
 * Lets a caller edit a normalization flow's step list after it is built, by inserting, appending
 * or removing modifiers in the inherited _modifiers list; the index arguments are positions in
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Normalization
{
    public class NormalizationFlowCustom : NormalizationFlow
    {
        public NormalizationFlowCustom()
            : base()
        {

        }

        public NormalizationFlowCustom(IEnumerable<IModifyAtomAdjacentContainer> modifiers)
            : base(modifiers)
        {

        }

        public void Insert(IModifyAtomAdjacentContainer modifier, int index)
        {
            _modifiers.Insert(index, modifier);
        }

        public void Add(IModifyAtomAdjacentContainer modifier)
        {
            _modifiers.Add(modifier);
        }

        public void Delete(int index)
        {
            _modifiers.RemoveAt(index);
        }

        /// <summary>
        /// Only the first modifier whose runtime type equals type exactly is removed, so an
        /// instance of a subclass does not match. If nothing matches, an ArgumentException naming
        /// the type is thrown and the list is left as it was.
        /// </summary>
        public void Delete(Type type)
        {
            var modifier = _modifiers.FirstOrDefault(x => x.GetType() == type);

            if (modifier == null)
            {
                throw new ArgumentException("missing:" + type.ToString());
            }

            _modifiers.Remove(modifier);
        }
    }
}
