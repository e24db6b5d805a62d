/*
 * Exception raised for an invalid aromatic atom. It carries the atom number, the atom's SMILES
 * environment and the whole molecule's SMILES, and puts them into Message. It stores these three
 * values under named keys so they survive .NET serialization.
 */
using System;
using System.Runtime.Serialization;
using RENDALOR.MolGraph.Exceptions;

namespace RENDALOR.MolGraph.RingModel
{
    [Serializable]
    public class  RingModelException : MoleculeInitException
    {
        public string Envirement { get; set; }

        public int AtomNumber { get; set; }

        public string SMILES { get; set; }

        public RingModelException(int atomNumber, string atomEnvirement, string smiles)
        {
            AtomNumber = atomNumber;
            Envirement = atomEnvirement;
            this.SMILES = smiles;
        }

        public override string Message
        {
            get
            {
                // The atom details come first, then a newline, then the base exception's message.
                return "Invalid aromatic atom at Atom Number: " + AtomNumber + "on smiles:" +this.SMILES+ " atom environment :" + Envirement + "\n" + base.Message;
            }
        }

        /// <summary>
        /// Reads the same three keys that GetObjectData writes, so renaming a key on one side
        /// breaks deserialization.
        /// </summary>
        protected RingModelException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Envirement = info.GetString("Envirement");
            AtomNumber = info.GetInt32("AtomNumber");
            this.SMILES = info.GetString("SMILES");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Envirement", Envirement);
            info.AddValue("AtomNumber", AtomNumber);
            info.AddValue("SMILES", this.SMILES);
        }
    }
}
