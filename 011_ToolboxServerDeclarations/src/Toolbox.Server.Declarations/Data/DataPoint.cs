/*
 * Holds one stored measurement (a MeasuredData value) together with its endpoint path, optional
 * database id, source database, substance id and a Description of text and numeric metadata.
 * Measurement properties read through to the wrapped MeasuredData. Metadata is added through
 * AddMetadata and AddDataDescriptor, which write into the same Description that DataDescriptors,
 * MetaData and Description expose. Two kinds of identity coexist: Equals(object), GetHashCode and
 * the IDataWithId members use the numeric ID, while Equals(IDesignation) compares path and
 * description.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using global::Toolbox.General.Data;
    using global::Toolbox.General.EndpointTree;
    using global::Toolbox.General.Metadata;
    using RENDALOR.Toolbox.Interfaces.Data;
    using RENDALOR.Toolbox.Server.Declarations.Sources;
    using UoM.Interfaces;

    public class DataPoint :
        IMeasuredData,
        IPositionalData,
        IDefinedDataType,
        IEquatable<IDesignation>,
        IComparable
    {
        /// <summary>
        /// Reads the values of the description's numeric metadata, so descriptors added with
        /// AddDataDescriptor appear here.
        /// </summary>
        public IEnumerable<IDataMetaData> DataDescriptors => this.Description.ValueDescription.Values;

        public IEnumerable<IStringMetaData> MetaData => Description.StringDescription.Values;

        public int? SubstanceId { get; set; }

        public Database Origin { get; set; }

        public EndpointPath EndpointPath { get; }

        /// <summary>
        /// Set once by a constructor; the constructors that chain to the private one get an empty
        /// Description, the id-first constructor builds one from the given text and numeric
        /// metadata.
        /// </summary>
        protected readonly Description _description;

        private readonly MeasuredData _data;

        /// <summary>
        /// Every constructor except the id-first one chains here, so each instance starts with a
        /// non-null, empty description.
        /// </summary>
        private DataPoint()
        {
            this._description = new Description();
        }

        public DataPoint(string endpoint):this()
        {
            // The string is split on '#' into path nodes by the RigidPath base.
            EndpointPath = new EndpointPath(endpoint, '#');
        }

        public DataPoint(EndpointPath endpoint) : this()
        {
            EndpointPath = endpoint;
        }

        /// <summary>
        /// The id is optional and stays null when omitted, which makes Id throw and Equals(object)
        /// return false until ID is assigned.
        /// </summary>
        public DataPoint(
            EndpointPath path,
            MeasuredData data,
            int? id = default(int?)) : this()
        {
            _data = data;
            ID = id;
            EndpointPath = path;
        }

        public DataPoint(
            int id,
            EndpointPath path,
            MeasuredData data,
            IEnumerable<IStringMetaData> metadataText,
            IEnumerable<IDataMetaData> descriptors)
        {
            _data = data;
            ID = id;
            EndpointPath = path;
            _description = new Description(metadataText, descriptors);
        }

        public void AddMetadata(
            string name,
            string value)
        {
            _description.AddStringMetaData(name, value);
        }

        public void AddMetadata(
            string name,
            string value,
            global::Toolbox.General.MetaDataLibrary.ToolboxMetaDataLibrary library)
        {
            _description.AddStringMetaData(name, value, library);
        }

        public void AddDataDescriptor(
            IDataMetaData dataDescriptor)
        {
            _description.AddNumericalMetaData(dataDescriptor);
        }

        public int? ID { get; set;  }

        /// <summary>
        /// Reads ID.Value, so it throws InvalidOperationException when ID is null; CompareTo and
        /// Equals for IDataWithId therefore need both ids set.
        /// </summary>
        public int Id => ID.Value;

        public int CompareTo(IDataWithId other)
        {
            return Id.CompareTo(other.Id);
        }

        public bool Equals(IDataWithId other)
        {
            if (other == null) return false;
            
            return Id == other.Id;
        }

        public override string ToString()
        {
            StringBuilder report = new StringBuilder();

            report.AppendLine("Id = " + ID);
            report.AppendLine("DB = " + Origin?.Name);
            report.AppendLine("Value = " + _data);
            report.AppendLine("Path = " + EndpointPath);
            report.AppendLine("Description = " + _description);

            return report.ToString();
        }

        public string Parameter => _data.Parameter;

        /// <summary>
        /// These read as null when no MeasuredData was supplied, as with the path-only
        /// constructors.
        /// </summary>
        public double? OwnValue => _data?.OwnValue;

        public double? Value => _data?.Value;

        public double? MinValue => _data?.MinValue;

        public double? MaxValue => _data?.MaxValue;

        /// <summary>
        /// Qualifiers fall back to Undefined instead of null when there is no measured data.
        /// </summary>
        public DataQualifier Qualifier => _data?.Qualifier ?? DataQualifier.Undefined;

        public DataQualifier MinQualifier => _data?.MinQualifier ?? DataQualifier.Undefined;

        public DataQualifier MaxQualifier => _data?.MaxQualifier ?? DataQualifier.Undefined;

        public IUnitInfo Unit => _data?.Unit;
        public string UnitString => _data.Unit == null ? "" : _data.Unit.Unit;

        public virtual DataType DataType => DataType.DataPoint;

        public IRigidPath RigidPath => EndpointPath;

        public IDescription Description => _description;

        /// <summary>
        /// Equality by designation ignores ID: two points with the same rigid path and equal
        /// descriptions match even if their ids differ.
        /// </summary>
        public bool Equals(IDesignation other)
        {
            if (other == null) return false;

            return RigidPath.Equals(other.RigidPath) && Description.Equals(other.Description);
        }

        /// <summary>
        /// Uses only ID, matching Equals(object), which also looks only at the id.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            DataPoint point = obj as DataPoint;
            if (point == null) return false;

            // Both ids must be set; two distinct instances with null ids are never equal, even
            // with identical data.
            return ID.HasValue && point.ID.HasValue && ID.Value == point.ID.Value;
        }

        public int CompareTo(object obj)
        {
            DataPoint point = obj as DataPoint;
            // A non-DataPoint argument sorts as -1; otherwise the id difference decides, e.g. ids
            // 7 and 3 give 4.
            return point == null ? -1 : ID.Value - point.ID.Value;
        }
    }
}
