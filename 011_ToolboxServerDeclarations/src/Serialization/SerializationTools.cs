/*
 * Helpers for reading ToolboxObjectId from XML written with preserved object references.
 * LoadXmlNodeDictionary indexes every element that carries a z:Id attribute in static state,
 * ReadToolboxObjectIdFromXml resolves z:Ref attributes against that index, and
 * UnloadXmlNodeDictionary clears it; ToolboxDataContractSerializer.ReadObject calls them in that
 * order around deserialization. Because the index is static, all callers in the process share it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace RENDALOR.Toolbox.Server.Declarations.Serialization
{
    public static class SerializationTools
    {
        public static IReadOnlyDictionary<int, XmlNode> XmlNodeDictionary { get; private set; }

        public static Lazy<DataContractSerializer> DataContractVersionSerializer =>
            new Lazy<DataContractSerializer>(() => new DataContractSerializer(typeof(Version)));

        public static void LoadXmlNodeDictionary(Stream stream)
        {
            // The position is restored after loading so the serializer can read the same stream
            // again; the stream must therefore be seekable.
            var last = stream.Position;

            var xmlDocument = new XmlDocument();
            xmlDocument.Load(stream);			// Load the XML without a reader to decode CDATA tags to string

            // The predicate is a non-empty string literal and is therefore always true, so every
            // element is selected; the attribute check below does the filtering.
            var selectNodes = xmlDocument.SelectNodes("//*['z:Id']");
            var dictionary = new Dictionary<int, XmlNode>();
            for (int i = 0; i < selectNodes.Count; i++)
            {
                if (selectNodes[i].Attributes?["z:Id"] != null)
                    dictionary.Add(int.Parse(selectNodes[i].Attributes["z:Id"].InnerText), selectNodes[i]);
            }

            XmlNodeDictionary = dictionary;

            stream.Position = last;
        }

        public static void UnloadXmlNodeDictionary()
        {
            XmlNodeDictionary = null;
        }

        /// <summary>
        /// Reads a ToolboxObjectId from a compatibility XmlNode.
        /// </summary>
        /// <param name="tbIdNode">Xml Node of the ToolboxObjectId object</param>
        public static ToolboxObjectId ReadToolboxObjectIdFromXml(XmlNode tbIdNode)
        {
            string caption = null;
            Version version = null;
            Guid guid = Guid.Empty;
            int classMemberCount = 0;

            // Each child whose name matches a member, with or without a leading underscore, is
            // resolved through any z:Ref and counted; exactly three matches are required.
            for (int i = 0; i < tbIdNode.ChildNodes.Count; i++)
            {
                var childNode = tbIdNode.ChildNodes[i];
                if (CheckClassMemberName(childNode, "caption"))
                {
                    var captionNode = GetReferredXmlNode(tbIdNode.ChildNodes[i]);
                    caption = captionNode.InnerText;
                    classMemberCount++;
                }

                if (CheckClassMemberName(childNode, "guid"))
                {
                    var guidNode = GetReferredXmlNode(tbIdNode.ChildNodes[i]);
                    guid = Guid.Parse(guidNode.InnerText);
                    classMemberCount++;
                }

                if (CheckClassMemberName(childNode, "version"))
                {
                    var versionNode = GetReferredXmlNode(tbIdNode.ChildNodes[i]);
                    // Passing false for verifyObjectName lets the element name differ from the
                    // Version contract name.
                    version = (Version)DataContractVersionSerializer.Value.ReadObject(new XmlNodeReader(versionNode), false);
                    classMemberCount++;
                }
            }

            if (classMemberCount != 3)
                throw new SerializationException("ToolboxObjectId not deserialized. Missing properties.");

            return new ToolboxObjectId(caption, guid, version);
        }

        public static bool CheckClassMemberName(XmlNode node, string name)
        {
            // For the name "guid", both "_Guid" and "guid" match, since case is ignored.
            return node.LocalName.Equals("_" + name, StringComparison.InvariantCultureIgnoreCase)
                   || node.LocalName.Equals(name, StringComparison.InvariantCultureIgnoreCase);
        }

        private static XmlNode GetReferredXmlNode(XmlNode node)
        {
            var nodeAttributes = node.Attributes;
            // A node with a z:Ref attribute is only a pointer and is replaced by the indexed node;
            // an unknown reference throws KeyNotFoundException.
            if (nodeAttributes != null && !string.IsNullOrEmpty(nodeAttributes["z:Ref"]?.InnerText))
            {
                if (XmlNodeDictionary == null)
                    throw new SerializationException(
                        "Cannot find XML node referece. ZidXmlNodeDictionary in SerializationTools is not loaded.");

                return XmlNodeDictionary[int.Parse(nodeAttributes["z:Ref"].InnerText)];
            }

            return node;
        }
    }
}
