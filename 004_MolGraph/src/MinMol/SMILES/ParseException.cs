/*
 * Reports a parse failure with the input text, the character position and, when set, the partly
 * built molecule. Message puts the input before the base message. Serialization writes text,
 * position and molecule explicitly.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Exceptions;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// Exception during parsing
    /// </summary>
    [Serializable()]
    public class ParseException : MoleculeInitException
    {
        /// <summary>
        /// Input text
        /// </summary>
        public string Text { get; internal set; }
        /// <summary>
        /// Position of error
        /// </summary>
        public int Position { get; internal set; }

        /// <summary>
        /// Excluded from automatic serialization. GetObjectData instead stores it under "Molecule"
        /// as a Molecule.
        /// </summary>
        [NonSerialized()]
        private IAtomsGraph<IConnectedAtom> _molecule;

        /// <summary>
        /// Never returns null. When unset, each read creates a new empty Molecule, so separate
        /// reads return different objects.
        /// </summary>
        public IAtomsGraph<IConnectedAtom> InvalidMolecule { get => _molecule ?? new Molecule(); set => _molecule = value; }

        public override string Message => "input: " + Text + " " + base.Message;

        public ParseException(string line, int position, string message, Exception innerException) : base(message, innerException)
        {
            Position = position;
            Text = line;
        }

        /// <summary>
        /// Restores the three values that GetObjectData writes, under the same keys.
        /// </summary>
        protected ParseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Text = info.GetString("Text");
            Position = info.GetInt32("Position");
            _molecule = (Molecule)info.GetValue("Molecule", typeof(Molecule));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Text", Text);
            info.AddValue("Position", Position);
            // A graph that is not a Molecule is stored as null.
            info.AddValue("Molecule", _molecule as Molecule);
        }
    }
}
