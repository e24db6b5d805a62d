/*
 * Generic base that adds a structure value of type T and an optional Composition to BaseSubstance.
 * TK is used only to type the composition. The constructors that take no CAS pass null to the
 * base.
 */
using System;
using Toolbox.General.Substance.Connectivity;

namespace Toolbox.General.Substance
{
    [Serializable]
    public abstract class AbstractSubstance<T,TK> :BaseSubstance
    {
        private Composition<AbstractSubstance<T, TK>, TK> _composition;

        private T _smiles;

        /// <summary>
        /// Returns 0 when no composition has been set.
        /// </summary>
        public int ComponentsCount
        {
            get
            {
                var nc = 0;
                if (Composition != null)
                    nc = Composition.ComponentsCount;
                return nc;
            }
        }

        public Composition<AbstractSubstance<T, TK>, TK> Composition
        {
            get { return _composition; }
            set { _composition = value; }
        }

        /// <summary>
        /// BaseSubstance replaces the null CAS with 0, so a CAS id of 0 is still recorded.
        /// </summary>
        protected AbstractSubstance():base(null)
        {
        }

        protected AbstractSubstance(T smiles):base(null)
        {
            Smiles = smiles;
        }

        protected AbstractSubstance(int? cas, T smiles) : base(cas)
        {
            Smiles = smiles;
        }

        /// <summary>
        /// Writes the field directly and skips the virtual property. Overrides such as
        /// InputSubstance.Smiles use it to store the value without calling themselves.
        /// </summary>
        protected void SetSmiles(T smiles)
        {
            _smiles = smiles;
        }

        /// <summary>
        /// Virtual, so a subclass can replace both the getter and the protected setter.
        /// </summary>
        public virtual T Smiles
        {
            get { return _smiles; }
            protected set { _smiles = value; }
        }
    }
}
