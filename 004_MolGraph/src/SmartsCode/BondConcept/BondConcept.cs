using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;

namespace RENDALOR.MolGraph.Smart {
    /// <summary>
    /// SMARTS bond: a bond primitive or a logical expression of bond primitives
    /// </summary>
    public abstract class BondConcept {
        /// <summary>
        /// Gets the bond type the concept stands for
        /// </summary>
        public abstract BondType Bond { get; }

        /// <summary>
        /// Gets value if the concept is a logical expression
        /// </summary>
        public virtual bool IsLogical => false;

        /// <summary>
        /// Gets value if the concept is a single bond primitive
        /// </summary>
        public virtual bool IsSimpleBond => true;

        /// <summary>
        /// Verify if the concept is an expression of one of the operations
        /// </summary>
        public virtual bool SupportOperation(params LogicalOperator[] operation) {
            return false;
        }

        /// <summary>
        /// Verify if a target bond satisfies the concept
        /// </summary>
        /// <param name="bondType">target bond</param>
        /// <param name="cyclic">target bond is in a ring</param>
        public abstract bool CanMatch(BondType bondType, bool cyclic);

        /// <summary>
        /// SMARTS text of the concept
        /// </summary>
        public abstract string ToDaylightSmiles();
    }

    /// <summary>
    /// SMARTS bond primitive (-, =, #, :, ~, @, /, \), possibly negated
    /// </summary>
    public class SimpleBond : BondConcept {
        private readonly BondType _bond;
        private bool _invert;

        public SimpleBond(BondType bond) {
            _bond = bond;
        }

        public override BondType Bond => _bond;

        /// <summary>
        /// Negate the primitive (!)
        /// </summary>
        public void SetInvert(bool invert) {
            _invert = invert;
        }

        /// <summary>
        /// Gets value if the primitive is negated
        /// </summary>
        public bool IsInverted => _invert;

        public override bool CanMatch(BondType bondType, bool cyclic) {
            return _bond.CanMatch(cyclic, bondType) != _invert;
        }

        public override string ToDaylightSmiles() {
            return (_invert ? "!" : "") + _bond.DayligthSmilesBond();
        }
    }
}
