/*
 * Compares inventory substances by CAS number and RSmiles. Records with no identity fall back to
 * their own Equals. GetHashCode mixes the same two fields, so records that match on both get the
 * same hash.
 */
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using System;
using System.Collections;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{
   
    public class EqualityComparerInventorySubstance2 : IEqualityComparer<InventorySubstance2>
    {
        public bool Equals(InventorySubstance2 x, InventorySubstance2 y)
        {
            bool basics = (int)x.Cas == (int)y.Cas && x.Smiles.RSmiles == y.Smiles.RSmiles;
            // Both sides have CAS 0 and empty RSmiles here. Matching on blank identifiers proves
            // nothing, so the decision goes to x.Equals(y).
            if (basics && (int)x.Cas == 0 && string.IsNullOrEmpty(x.Smiles.RSmiles))
            {
                return x.Equals(y);
            }
            else
                return basics;
        }

        public int GetHashCode(InventorySubstance2 obj)
        {
            return 17 + (int)obj.Cas << 5 + obj.Smiles.RSmiles.GetHashCode() ^ ((int)obj.Cas + 1);
        }
    }
}
