/*
 * Extends DataPoint with a SMILES string. The copy constructor rebuilds a point from an existing
 * DataPoint by wrapping it in a new MeasuredData with its parameter, reusing its path and id, then
 * replaying its text metadata by name and value and its numeric descriptors into the new
 * description. The other constructors only forward to the matching DataPoint constructors and
 * leave Smiles null.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    using System.Collections.Generic;
    using global::Toolbox.General.Metadata;

    public class DataPointSmiles : DataPoint
    {
        public DataPointSmiles(
            DataPoint data,
            string smiles) : this(data.EndpointPath, new MeasuredData(data.Parameter, data), data.ID)
        {
            Smiles = smiles;

            // Only name and value are copied, so the copy is added through the overload without a
            // metadata library.
            foreach (var textMetaData in data.MetaData)
            {
                AddMetadata(textMetaData.Name, textMetaData.Value);
            }

            foreach (var dataDescriptor in data.DataDescriptors)
            {
                AddDataDescriptor(dataDescriptor);
            }
        }

        public DataPointSmiles(string endpoint) : base(endpoint)
        {
            
        }

        public DataPointSmiles(EndpointPath endpoint):base(endpoint)
        {
            
        }
        public DataPointSmiles(
            EndpointPath path,
            MeasuredData data,
            int? id = null) : base(path, data, id)
        {
        }

        public DataPointSmiles(
            int id,
            EndpointPath path,
            MeasuredData data,
            IEnumerable<IStringMetaData> metadataText,
            IEnumerable<IDataMetaData> descriptors)
            : base(
                id,
                path,
                data,
                metadataText,
                descriptors)
        {
        }

        public string Smiles { get; set;}
    }
}
