using System;
using System.Runtime.Serialization;
using RENDALOR.StructureMap;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Tools
{
    /// <summary>
    /// Object to simplify data grouping, it is either custom or its based on different unit. We should not use both custom and unit, software should prevent it.
    /// </summary>
    [Serializable]
    public class SortCriteria
    {
        /// <summary>
        /// The family is not serialized itself. Its InvCode travels in _familyInvCode and is
        /// resolved back through IFamilyGroup after deserialization.
        /// </summary>
        [NonSerialized]
        private IUnitFamily _family;
        
        [DataMember(Name = "_family")]
        private string _familyInvCode;

        [DataMember(Name = "_unitInfo")]
        private SerializableUnitInfo _unit;

        public SortCriteria() { }

        /// <summary>
        /// Sets only the counters. With no custom name, unit or family, ToString reads Family.Name
        /// and throws.
        /// </summary>
        public SortCriteria(int numberOfChems, int numberOfData)
        {
            ChemicalsCount = numberOfChems;
            DataCount = numberOfData;
        }

        /// <summary>
        /// Creates a sort criteria with a custom name.
        /// </summary>
        public SortCriteria(string name, int numberOfChems, int numberOfData) : this(numberOfChems, numberOfData)
        {
            CustomCriteria = name;
        }

        /// <summary>
        /// Creates a sort criteria base on unit.
        /// </summary>
        public SortCriteria(IUnitInfo unit, int numberOfChems, int numberOfData) : this(numberOfChems, numberOfData)
        {
            _unit = new SerializableUnitInfo(unit);
        }

        /// <summary>
        /// Creates a sort criteria base on unit family.
        /// </summary>
        public SortCriteria(IUnitFamily family, int numberOfChems, int numberOfData) : this(numberOfChems, numberOfData)
        {
            _family = family;
        }

        public string CustomCriteria { get; set; }

        public IUnitFamily Family => _family;

        /// <summary>
        /// Null for criteria built from a custom name or from a family.
        /// </summary>
        public IUnitInfo Unit => _unit != null ? _unit.Unit : null;

        /// <summary>
        /// True only for unit-based criteria. Family-based and custom criteria give false.
        /// </summary>
        public bool IsContinuousUnit => _unit != null;

        #region Counters

        /// <summary>
        /// Number of chemicals in this sort criteria.
        /// </summary>
        public int ChemicalsCount { get; set; }

        /// <summary>
        /// Number of data in this sort criteria.
        /// </summary>
        public int DataCount { get; set; }

        #endregion

        [OnSerializing]
        private void PrepareForSerialization(StreamingContext sc)
        {
            // A null family leaves the code null, so the family stays null after deserialization.
            if (_family != null)
                _familyInvCode = _family.InvCode;
        }

        [OnDeserialized]
        private void CompleteDeserialization(StreamingContext sc)
        {
            if (_familyInvCode != null)
            {
                // Requires the container to be configured before deserializing.
                var struc = StructureMapContainer.Container;
                var familyGroup = struc.GetInstance<IFamilyGroup>();
                _family = familyGroup.FamilyByInvCode(_familyInvCode);
            }
        }

        public override string ToString()
        {
            // global:: is needed because Toolbox.General.System would otherwise be found as
            // "System" inside this namespace.
            var txt = new global::System.Text.StringBuilder();

            // A non-empty custom name wins over unit and family. For example, family "Conc" with
            // unit "mg/L", 3 chemicals and 10 data gives "Conc (mg/L) [Ch 3/data 10]".
            if (!string.IsNullOrEmpty(CustomCriteria))
            {
                txt.Append(CustomCriteria);
            }
            else
            {
                txt.Append(IsContinuousUnit
                            ? $"{_unit.Unit.Family.Name} ({_unit.Unit.Unit})"
                        : Family.Name);
            }

            txt.Append($" [Ch {ChemicalsCount}/data {DataCount}]");

            return txt.ToString();
        }
    }
}
