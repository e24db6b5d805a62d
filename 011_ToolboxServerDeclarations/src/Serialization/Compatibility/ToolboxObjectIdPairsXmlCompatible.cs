/*
 * Pair-list counterpart of the id list reader and writer, where each item is a tuple of a source
 * and a destination ToolboxObjectId. Reading accepts pairs directly under the root or under one
 * wrapping pairs data-contract element, and writing always produces the data-contract form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Toolbox.Server.Declarations.Serialization.DataContract;

namespace RENDALOR.Toolbox.Server.Declarations.Serialization.Compatibility
{
    public class
        ToolboxObjectIdPairsXmlCompatible : List<Tuple<ToolboxObjectId, ToolboxObjectId>>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var doc = new XmlDocument();
            doc.Load(reader);

            var docRootElement = doc.DocumentElement ?? throw new SerializationException();
            if (docRootElement.ChildNodes.Count == 0)
                return;

            XmlNode listNode = docRootElement;
            // Any other first child means the root itself holds the pair elements; a wrapper
            // element with siblings is rejected.
            if (docRootElement.ChildNodes[0].LocalName == ToolboxObjectIdPairsDataContract.XmlNodeName)
            {
                if (docRootElement.ChildNodes.Count > 1)
                    throw new SerializationException();

                listNode = docRootElement.ChildNodes[0];
            }

            for (int i = 0; i < listNode.ChildNodes.Count; i++)
            {
                var tbIdNode = listNode.ChildNodes[i];
                // Each pair element must have at least two child nodes: the first is read as the
                // source and the second as the destination, and further children are ignored.
                var sourceId = SerializationTools.ReadToolboxObjectIdFromXml(tbIdNode.ChildNodes[0]);
                var destinationId = SerializationTools.ReadToolboxObjectIdFromXml(tbIdNode.ChildNodes[1]);
                Add(new Tuple<ToolboxObjectId, ToolboxObjectId>(sourceId, destinationId));
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Subclass ids are replaced only in the data-contract copy before
            // DataContractSerializer writes it.
            var dataContract = new ToolboxObjectIdPairsDataContract(this);
            dataContract.ReplaceDescendents(new StreamingContext());
            var dataContractSerializer = new DataContractSerializer(typeof(ToolboxObjectIdPairsDataContract));
            dataContractSerializer.WriteObject(writer, dataContract);
        }
    }
}
