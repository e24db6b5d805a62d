using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    /// <summary>
    /// Library entry read from its key text.
    /// </summary>
    public abstract class StringEntry : IStringParsable
    {
        public string Key { get; }

        protected StringEntry(string key)
        {
            Key = key;
        }

        public virtual IStringParsable Clone()
        {
            return (IStringParsable)MemberwiseClone();
        }

        /// <summary>
        /// Reads the key at the start of the text.
        /// </summary>
        public virtual bool Parse(string key, out int parsedLength, out IStringParsable entry)
        {
            if (!string.IsNullOrEmpty(Key) && key.AtPosition(Key))
            {
                parsedLength = Key.Length;
                entry = this;
                return true;
            }
            parsedLength = 0;
            entry = null;
            return false;
        }

        public override string ToString() => Key;
    }
}
