namespace RENDALOR.Toolbox.Server.Declarations.Substance
{
    using System;
    using System.Data.HashFunction;
    using System.Text;
    using RENDALOR.Toolbox.Interfaces.Chemicals;
    using Quantitative;
    using global::Toolbox.General.Substance;

    /// <summary>
    /// Chem structure hashing
    /// </summary>
    public static class CityHashSubstanceExtensions
    {
        /// <summary>
        /// Generates GUID of the Smiles
        /// </summary>
        /// <param name="hasher">Hasing method</param>
        /// <param name="smiles">structure whose GUID is on computation</param>
        /// <returns>GUID of provided structure</returns>
        public static Guid ComputeGuid(this CityHash hasher, Smiles smiles)
        {
            // Example: RSmiles "CCO" is hashed as the text "Smiles:CCO".
            var prefixedCitation = "Smiles:" + smiles.RSmiles;
            return CitiHashExtensions.ComputeHashGuid(hasher, prefixedCitation);
        }

        /// <summary>
        /// Generates GUID of the set
        /// </summary>
        /// <param name="hasher">Hasing method</param>
        /// <param name="set">set whose GUID is on computation</param>
        /// <returns>GUID of provided set</returns>
        public static Guid ComputeGuid(this CityHash hasher, IStructureSet set)
        {
            // Registered substances keep their own UniqueId instead of a content hash.
            var regSubs = set as RegisteredSubstance;
            if (regSubs != null)
                return regSubs.UniqueId;

            var citation = new StringBuilder();
            // The type name leads and member order counts. Example: a MixtureSet of CCO and O is
            // hashed as "MixtureSetSmiles:CCOSmiles:O".
            citation.Append(set.GetType().Name);

            foreach (var tautomer in set)
                citation.Append($"Smiles:{tautomer.RSmiles}");

            var hash = CitiHashExtensions.ComputeHash(hasher, citation);
            // new Guid(byte[]) needs exactly 16 bytes, so the hasher must produce a 128-bit hash.
            return new Guid(hash);
        }
    }
}
