/*
 * Generic substance base over a Smiles type. It records a substance type and appends composition
 * data to the base key and full-data text. Identity hashes that full-data text, with each
 * structure rendered as SMILES, using 128-bit CityHash. Its value is taken from HashIdentity
 * whenever a subclass has set it.
 */
using System;
using System.Text;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Chemical;
using Toolbox.General.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;


namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{

    public abstract class ToolboxSubstance<T> : AbstractSubstance<T, IUnitInfo> where T : Smiles
    {
        protected string HashIdentity = null;

        public virtual string Identity
        {
            get
            {
                // With HashIdentity null, the hash is computed on each read and not stored. Only a
                // value a subclass assigns to HashIdentity is reused.
                if (HashIdentity == null)
                {
                    var sb = new StringBuilder();
                    FillFullData(sb, x => x.StructureAsSmiles);
                    var s = new System.Data.HashFunction.CityHash(128);
                    var s2 = s.ComputeHash(sb.ToString());
                    return s2;
                }
                return HashIdentity;
            }
        }


        public SubstanceType SubstanceType { get; protected set; }

        /// <summary>
        /// Exposes the constructor's type, which defaults to MonoConstituent, to the base class.
        /// </summary>
        public override SubstanceType SubstanceTypeTB => SubstanceType;

        protected ToolboxSubstance(int? cas, T smiles, SubstanceType subtype = SubstanceType.MonoConstituent) : base(cas, smiles)
        {
            SubstanceType = subtype;
        }


        public override string StructureAsSmiles => Smiles.Value;

        protected ToolboxSubstance()
        {
        }
        public override void FillKeyData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
        {
            base.FillKeyData(sBuilder, structKeySelector);
            // Composition text follows the substance's own key data and is added only when there
            // is at least one component. An empty composition therefore adds nothing here.
            if ((Composition != null) && (Composition.ComponentsCount > 0))
                Composition.FillKeyData(sBuilder,structKeySelector);
        }

        public override void FillFullData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
        {
           
            // Same order as FillKeyData: own full data first, then the components' data when there
            // are any.
            base.FillFullData(sBuilder,structKeySelector);
            if ((Composition != null) && (Composition.ComponentsCount > 0))
                Composition.FillFullData(sBuilder, structKeySelector);
        }
    }
}
