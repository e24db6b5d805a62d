/*
 * Wraps an exception thrown by a graph-modifying module. It records that module's runtime type
 * name and its Name, along with the molecule being edited. The base message is the module name,
 * but Message reports the inner exception's message whenever one is present.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Exceptions {
    [Serializable]
    [SuppressMessage("ReSharper", "SpecifyACultureInStringConversionExplicitly")]
    public class MoleculeOperationException : MoleculeInitException {

        /// <summary>
        /// Kept only so it can be serialized; nothing else in this class reads it.
        /// </summary>
        private string ModuleType { get; }
        public string ModuleName { get; }
        public IEditableAtomsGraph Molecule { get; } 


        /// <summary>
        /// origin must not be null, because its Name is read while the base constructor arguments
        /// are built.
        /// </summary>
        public MoleculeOperationException(IModifyAtomAdjacentContainer origin, IEditableAtomsGraph mol, Exception e) : base(origin.Name, e) {
            this.ModuleType = origin.GetType().ToString();
            ModuleName = origin.Name;
            Molecule = mol;
        }

        /// <summary>
        /// When an inner exception is present, the module name does not appear in Message, so
        /// callers read ModuleName to get it.
        /// </summary>
        public override string Message => InnerException == null ? base.Message :  InnerException.Message;

        #region Serialization

        protected MoleculeOperationException(SerializationInfo info, StreamingContext context) : base(info, context) {
            ModuleType = info.GetString("ModuleType");
            ModuleName = info.GetString("ModuleName");
            Molecule = (Molecule) info.GetValue("Molecule", typeof(Molecule));

        }

        /// <summary>
        /// These keys must match the ones read in the serialization constructor above.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            info.AddValue("ModuleType", ModuleType);
            info.AddValue("ModuleName", ModuleName);
            info.AddValue("Molecule", Molecule);
        }

        #endregion

    }
}
