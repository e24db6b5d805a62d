namespace RENDALOR.Toolbox.Server.Declarations.Substance
{
    using System;
    using Quantitative;

    /// <summary>
    /// Represents a mono-constituent substance with a valid CAS number and valid SMILES.
    /// </summary>
    /// <remarks>
    /// <para>Mono-constituent substance has a valid CAS and valid SMILES.</para>
    /// <para>It can be personalized by one or more CAS numbers.</para>
    /// <para>If more than one CAS is assigned to a mono-constituent substance, it can be deriviative 
    /// substance, stereoisomeric substance or racemic substance.</para>
    /// </remarks>
    [Serializable]
    public class MonoConstituentSubstance : RegisteredSubstance
    {
        /// <summary>
        /// The initializer of the instance
        /// </summary>
        /// <param name="cas">The CAS number of the structure</param>
        /// <param name="smiles">SMILES representation pof the structure</param>
        public MonoConstituentSubstance(int cas, Smiles smiles, global::Toolbox.General.Chemical.SubstanceType subtype)
            : base(cas, smiles, subtype) { }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Example output: "MonoConstituentSubstance; CAS=64175; SMILES=CCO; Id=…". The CAS is
            // printed as a plain integer without hyphens, and Id shows UniqueId.
            return string.Format("MonoConstituentSubstance; CAS={0}; SMILES={1}; Id={2}", Cas, RSmiles, UniqueId);
        }
    }
}
