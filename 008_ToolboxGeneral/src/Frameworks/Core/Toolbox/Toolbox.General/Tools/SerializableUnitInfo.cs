/*
 * Wraps a unit so it can be serialized as one string: its family code, a caret, then its unit
 * expression. After deserialization the unit is rebuilt from that string through the container's
 * family group.
 */
using System;
using System.Runtime.Serialization;
using RENDALOR.StructureMap;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Tools
{
    /// <summary>
    /// This class was kept to maintain legacy compatibiltiy, and shouldn't be used.
    /// The producess of marking a unit info as an IXmlSerializable doesn't work, and causes other problems.
    /// </summary>
    [Serializable]
    public class SerializableUnitInfo
    {
        private const char Separator = '^';

        /// <summary>
        /// Only this string is written. It is filled just before serialization and cleared after
        /// deserialization; if Unit is null it stays null, and the rebuilt Unit is null too.
        /// </summary>
        [DataMember(Name = "_unit")]
        private string _transportUnits;

        [NonSerialized]
        private IUnitInfo _unit;

        public SerializableUnitInfo() { }

        public SerializableUnitInfo(IUnitInfo unit)
        {
            _unit = unit;
        }

        public IUnitInfo Unit { get => _unit;
            private set => _unit = value; }

        [OnSerializing]
        private void PrepareForSerialization(StreamingContext sc)
        {
            if (Unit != null)
                _transportUnits = SerializeUnit(Unit);
        }

        [OnDeserialized]
        private void CompleteDeserialization(StreamingContext sc)
        {
            Unit = Deserialize(_transportUnits);
            _transportUnits = null;
        }

        public static IUnitInfo Deserialize(string transportUnits)
        {
            if (transportUnits == null)
                return null;
            
            // Splitting into at most two parts keeps any later caret inside the unit expression,
            // for example "F^a^b" gives family "F" and unit "a^b".
            var unitSplit = transportUnits.Split(Splitter, 2);
            // IFamilyGroup is resolved from the global container, so that container must be
            // configured before any instance is deserialized.
            var struc = StructureMapContainer.Container;
            var familyGroup = struc.GetInstance<IFamilyGroup>();
            return familyGroup.UnitInvCode(unitSplit[0], unitSplit[1]);
        }

        public static string SerializeUnit(IUnitInfo unit)
        {
            return unit.Family.InvCode + "^" + unit.Unit;
        }

        private static readonly char[] Splitter = { Separator };
    }
}
