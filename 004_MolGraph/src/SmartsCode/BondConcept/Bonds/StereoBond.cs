using System;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart {
    /// <summary>
    /// Represent stereo bond, can match only with another stereo bond
    /// </summary>
    public class StereoBond: SimpleBond {
        /// <summary>
        /// Create new stereo bond, only stereo bonds are acceptable. Can be any type of stereo bond or
        /// any other bond of bond stereo class in third parameter is true
        /// </summary>
        /// <param name="bond">one of stereo bonds <see cref="BondType"/></param>
        /// <param name="matchAnyStereoBond">will be able to match on any stereo bond</param>
        public StereoBond(BondType bond, bool matchAnyStereoBond = false): base(bond) {
            // Set before validation, but a non-stereo bond throws, so no such object is returned.
            MatchAnyStereoBond = matchAnyStereoBond;
            // Rejects any bond for which IsStereo is false. The specific type goes to the base
            // constructor, while Bond always reports BondType.Stereo.
            if(!bond.IsStereo())
                throw new ArgumentException("Accepts only stereo bonds.");
        }
        /// <summary>
        /// Gets or sets value to match any of the stereo bonds
        /// </summary>
        public bool MatchAnyStereoBond { get; set; }
        /// <summary>
        /// Gets bond
        /// </summary>
        public override BondType Bond => BondType.Stereo;
    }
}
