using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    /// <summary>
    /// SMILES entry known by its symbolic key (atom symbol, bond symbol, qualifier).
    /// </summary>
    public abstract class StringEntry : IStringParsable
    {
        public string Key { get; }

        protected StringEntry(string key)
        {
            Key = key ?? string.Empty;
        }

        public virtual IStringParsable Clone()
        {
            return (IStringParsable)MemberwiseClone();
        }

        /// <summary>
        /// Parses the entry when the text starts with its key.
        /// </summary>
        /// <param name="key">Text to parse, from the position of the entry on</param>
        /// <param name="parsedLength">Length of parsed key</param>
        /// <param name="entry">This entry when parsed</param>
        public virtual bool Parse(string key, out int parsedLength, out IStringParsable entry)
        {
            if (Key.Length > 0 && key.AtPosition(Key))
            {
                parsedLength = Key.Length;
                entry = this;
                return true;
            }
            parsedLength = 0;
            entry = null;
            return false;
        }

        public override string ToString()
        {
            return Key;
        }
    }
}
