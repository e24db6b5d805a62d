using System;
using System.Collections.Generic;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// All unit families known to the program: the standard ones and the custom ones of the database.
    /// </summary>
    public interface IFamilyGroup
    {
        IUnitFamily Time { get; }

        /// <summary>
        /// Finds a unit by its expression ("mg/L", "mol/l", "weight %") or its form "InvCode^Unit"; null if unknown.
        /// </summary>
        IUnitInfo Unit(string expression);

        /// <summary>
        /// Finds a unit of the family given by name or code (no family: <paramref name="unit"/> is read as an
        /// expression, e.g. a query's full unit string); null if unknown.
        /// </summary>
        IUnitInfo Unit(string familyNameOrInvCode, string unit);

        IUnitInfo UnitInvCode(string invCode, string unit);

        IUnitFamily FamilyByInvCode(string invCode);

        IUnitFamily FamilyByGuid(Guid identity);

        bool ContainsFamily(Guid identity);

        bool ContainsFamily(string name);

        IReadOnlyCollection<IUnitFamily> AllFamilies();

        void AddCustomFamilies(IEnumerable<ICustomFamily> families);

        void RemoveCustomFamily(ICustomFamily family);

        /// <summary>
        /// Replaces the family of the same identity; false if there is none.
        /// </summary>
        bool UpdateFamily(ICustomFamily family);
    }
}
