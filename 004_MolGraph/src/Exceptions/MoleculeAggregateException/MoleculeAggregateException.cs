/*
 * Gathers several exceptions raised while a molecule is being built into a single exception. It
 * keeps the partly built graph and the input SMILES, and its Message joins every inner message.
 * Serialization writes the three fields under fixed keys, and the protected constructor reads them
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Exceptions {
    [Serializable]
    [SuppressMessage("ReSharper", "SpecifyACultureInStringConversionExplicitly")]
    public class MoleculeAggregateException: MoleculeInitException   {
        private readonly string _inputString;

        private IEditableAtomsGraph _errorMolecule;

        private readonly AggregateException _aggregateException;

        /// <summary>
        /// Reads straight from the wrapped AggregateException, so it holds exactly the exceptions
        /// given to the constructor.
        /// </summary>
        public IReadOnlyCollection<Exception> Exceptions => _aggregateException.InnerExceptions;

        /// <summary>
        /// Invalid molecule  such as was evaluated to the moment of error
        /// </summary>
        public IEditableAtomsGraph InvalidMolecule {
            // Never returns null: when no molecule was stored, each read creates a new empty
            // Molecule, which is not kept.
            get => _errorMolecule ?? new Molecule();
            set => _errorMolecule = value;
        }

        /// <summary>
        /// For a base message "X" with inner messages "a" and "b" this gives "X || a || b"; when
        /// there are no inner exceptions it gives "X || ".
        /// </summary>
        public override string Message =>
            base.Message + " || " + string.Join(" || ", this._aggregateException.InnerExceptions.Select(x => x.Message));

        public string InputSmiles => _inputString;

        public MoleculeAggregateException(IEditableAtomsGraph mol, IEnumerable<Exception> innerEx) {
            InvalidMolecule = mol;
            _inputString = string.Empty;
            // AggregateException throws if innerEx is null or contains a null element.
            _aggregateException = new AggregateException(innerEx);
        }
        public MoleculeAggregateException(string inputSmiles, IEditableAtomsGraph mol, IEnumerable<Exception> innerEx)
            : this(mol, innerEx) {
            _inputString = inputSmiles;
            InvalidMolecule = mol;
            _aggregateException = new AggregateException(innerEx);
        }


        #region ISerializable

        protected MoleculeAggregateException(SerializationInfo info, StreamingContext context): base(info, context) {
            // These keys must match the ones written in GetObjectData, or deserialization fails.
            // The molecule is cast to Molecule, so the stored value must be of that type.
            _inputString = info.GetString("Element");
            _errorMolecule = (Molecule) info.GetValue("Molecule", typeof(Molecule));
            _aggregateException = (AggregateException) info.GetValue("AException", typeof(AggregateException));
        }


        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // The base state is written first so that the base serialization constructor can
            // restore it.
            base.GetObjectData(info, context);
            info.AddValue("Element", _inputString);
            info.AddValue("Molecule", _errorMolecule);
            info.AddValue("AException", _aggregateException);
        }

        #endregion
    }
}
