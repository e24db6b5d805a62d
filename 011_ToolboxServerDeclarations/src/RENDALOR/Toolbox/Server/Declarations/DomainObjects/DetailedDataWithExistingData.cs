/*
 * Wraps an existing identified data item together with a designation. Value, unit, range and
 * qualifier members read through to the existing data, while the path and description come from
 * the designation. Identity, ordering and hashing all rest on the existing data's Id.
 */
using System;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    public class DetailedDataWithExistingData : IPositionalData, IDataWithId, IComparable
    {
        public DetailedDataWithExistingData(IDesignation dataDetails, IDataWithId existingData)
        {
            DataDetails = dataDetails;
            ExistingData = existingData;
        }

        /// <summary>
        /// Kept private; only its path, its description and its Equals are exposed.
        /// </summary>
        private IDesignation DataDetails { get; }
        public IDataWithId ExistingData { get; }

        #region IPositionalData members

        #region IScalarData members
        public IUnitInfo Unit => ExistingData.Unit;
        public double? Value => ExistingData.Value;
        public DataQualifier Qualifier => ExistingData.Qualifier;
        #endregion

        #region IData members
        public double? OwnValue => ExistingData.OwnValue;

        public double? MinValue => ExistingData.MinValue;

        public double? MaxValue => ExistingData.MaxValue;

        public DataQualifier MinQualifier => ExistingData.MinQualifier;

        public DataQualifier MaxQualifier => ExistingData.MaxQualifier;

        #endregion

        #region IDataWithId members
        public int Id => ExistingData.Id;

        #endregion

        #region IDesignation members
        public bool Equals(IDesignation other)
        {
            return DataDetails.Equals(other);
        }

        public IRigidPath RigidPath => DataDetails.RigidPath;
        public IDescription Description => DataDetails.Description;

        #endregion
        #endregion

        #region IComparable members



        public int CompareTo(object obj)
        {
            // Anything that is not an IDataWithId sorts before this item. Otherwise the sign of
            // the Id difference gives the order: for example, Ids 5 and 3 give 2, so this item
            // sorts after.
            if (!(obj is IDataWithId other))  return -1;
            return ExistingData.Id - other.Id;
        }

        public int CompareTo(IDataWithId other)
        {
            return Id.CompareTo(other.Id);
        }
        #endregion

        public bool Equals(IDataWithId other)
        {
            return  other != null && Id.Equals(other.Id);
        }


        /// <summary>
        /// The hash equals the Id, which agrees with Equals(IDataWithId), since that also compares
        /// only Ids.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }
    }
}
