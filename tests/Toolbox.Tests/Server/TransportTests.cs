/*
 * Checks that lists of object ids survive transport as XML. One test writes a list, and a list of
 * id pairs, with XmlSerializer and reads them back. Another writes the data-contract layout with
 * object references kept, then reads it through the XML-compatible list while a node dictionary is
 * loaded. The last feeds an id element with no version and expects a SerializationException. Two
 * fixed GUIDs serve as ids throughout.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Toolbox.Server.Declarations.Serialization;
using RENDALOR.Toolbox.Server.Declarations.Serialization.Compatibility;
using RENDALOR.Toolbox.Server.Declarations.Serialization.DataContract;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>The client/server transport jobs of 011: object-id lists in XML.</summary>
    public class ServerTransportTests
    {
        private static readonly Guid EcosarGuid = new Guid("4a3c1d7e-2b9f-4e61-9d3a-0f5b8c2e7a11");
        private static readonly Guid KowwinGuid = new Guid("9e2f6b10-7c4d-4a8e-b1f3-3d5e6a7b8c90");

        [Fact]
        public void S14_ObjectIdListRoundTripsThroughXml()
        {
            // The list accepts both ToolboxObjectId and ToolboxObjectInfo entries. Captions, GUIDs
            // and versions, including a three-part version, must come back in their original
            // order.
            var list = new ToolboxObjectIdListXmlCompatible
            {
                new ToolboxObjectId("ECOSAR", EcosarGuid, new Version(2, 2)),
                new ToolboxObjectInfo("Aquatic ECETOC", KowwinGuid, new Version(1, 0, 3)),
            };
            var serializer = new XmlSerializer(typeof(ToolboxObjectIdListXmlCompatible));
            var writer = new StringWriter();
            serializer.Serialize(writer, list);

            var read = (ToolboxObjectIdListXmlCompatible)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(new[] { "ECOSAR", "Aquatic ECETOC" }, read.Select(i => i.Caption));
            Assert.Equal(new[] { EcosarGuid, KowwinGuid }, read.Select(i => i.Guid));
            Assert.Equal(new[] { new Version(2, 2), new Version(1, 0, 3) }, read.Select(i => i.Version));

            // Pairs serialize as tuples of two ids; only the GUIDs of the single pair are
            // compared.
            var pairs = new ToolboxObjectIdPairsXmlCompatible { Tuple.Create(list[0], list[1]) };
            var pairsSerializer = new XmlSerializer(typeof(ToolboxObjectIdPairsXmlCompatible));
            var pairsWriter = new StringWriter();
            pairsSerializer.Serialize(pairsWriter, pairs);
            var pair = Assert.Single((ToolboxObjectIdPairsXmlCompatible)pairsSerializer.Deserialize(new StringReader(pairsWriter.ToString())));
            Assert.Equal((EcosarGuid, KowwinGuid), (pair.Item1.Guid, pair.Item2.Guid));
        }

        [Fact]
        public void S14_ReadsReferencedMembersOfTheDataContractLayout()
        {
            // with object references kept, the second id refers to the version written with the first
            var version = new Version(4, 1);
            var contract = new ToolboxObjectIdListDataContract(new[]
            {
                new ToolboxObjectId("ECOSAR", EcosarGuid, version),
                new ToolboxObjectId("KOWWIN", KowwinGuid, version),
            });
            // With references kept, the shared Version is written once and the second id refers
            // back to it, which the z:Ref check confirms.
            var settings = new DataContractSerializerSettings { PreserveObjectReferences = true };
            var stream = new MemoryStream();
            new DataContractSerializer(typeof(ToolboxObjectIdListDataContract), settings).WriteObject(stream, contract);
            // Reading the text moves the stream to its end, so it is rewound again before the real
            // read.
            stream.Position = 0;
            Assert.Contains("z:Ref", new StreamReader(stream).ReadToEnd());
            stream.Position = 0;

            var read = new ToolboxObjectIdListXmlCompatible();
            // Load comes before ReadXml and Unload sits in finally, so the dictionary is unloaded
            // even when reading throws.
            SerializationTools.LoadXmlNodeDictionary(stream);
            try
            {
                read.ReadXml(XmlReader.Create(stream));
            }
            finally
            {
                SerializationTools.UnloadXmlNodeDictionary();
            }
            Assert.Equal(new[] { "ECOSAR", "KOWWIN" }, read.Select(i => i.Caption));
            Assert.All(read, i => Assert.Equal(version, i.Version));
        }

        [Fact]
        public void S14_IdWithMissingMemberIsRejected()
        {
            var doc = new XmlDocument();
            // The element has a caption and a GUID but no version member.
            doc.LoadXml("<ToolboxObjectId><_caption>ECOSAR</_caption><_guid>" + EcosarGuid + "</_guid></ToolboxObjectId>");
            Assert.Throws<SerializationException>(() => SerializationTools.ReadToolboxObjectIdFromXml(doc.DocumentElement));
        }
    }
}
