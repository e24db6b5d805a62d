using System;

namespace RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary
{
    /// <summary>
    /// Defines base behavior of library containing parsable items
    /// Containers list all parsable items in IIndexedCollection
    /// which is actually registered list of objects
    /// </summary>
    public interface IEntryLibrary<T> where T: INumParsable
    {
        Type RegisteredType();

        /// <summary>
        /// Decides whether a key such as "cl" matches "Cl".
        /// </summary>
        bool CaseSensitive { get; }

        bool Contains(int number);

        bool Contains(string key);

        T GetFirst(int number);

        bool GetEntry(int number, Type entryType, out T entry);

        /// <summary>
        /// The BondType overload looks up the number equal to the bond's int value: Double gives 2,
        /// and the alias DoubleBond finds the same entry.
        /// </summary>
        T GetUnambiguousEntry(int number);

        T GetUnambiguousEntry(BondType bond) => GetUnambiguousEntry((int)bond);

        /// <summary>
        /// Parsing starts at fromPos. parsedLength is the number of characters taken. skipDayligth
        /// is false unless it is passed.
        /// </summary>
        bool Parse(string sequence, int fromPos, out int parsedLength, out T entry, bool skipDayligth = false);

        bool ParseExact(string sequence, int fromPos, int length, out T entry);
    }
}
