using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace RENDALOR.Toolbox.Server.Declarations.Serialization
{
    public class ToolboxDataContractSerializer
    {
        private DataContractSerializer _serializer;

        public ToolboxDataContractSerializer(Type type, IEnumerable<Type> knownTypes)
        {
            // PreserveObjectReferences writes shared objects once, with z:Id/z:Ref attributes,
            // which is why ReadObject loads the node dictionary first. MaxItemsInObjectGraph is
            // set to int.MaxValue to remove the item limit.
            _serializer = new DataContractSerializer(type, new DataContractSerializerSettings { KnownTypes = knownTypes, MaxItemsInObjectGraph = int.MaxValue, IgnoreExtensionDataObject = false, PreserveObjectReferences = true });
        }

        public object ReadObject(Stream stream)
        {
            var alteredStream = RunStringPreprocessor(stream);

            // Must run before deserializing: the compatibility ReadXml methods resolve z:Ref
            // through this dictionary.
            SerializationTools.LoadXmlNodeDictionary(alteredStream);

            var result = _serializer.ReadObject(alteredStream);

            SerializationTools.UnloadXmlNodeDictionary();
            return result;		// return the readed obj
        }

        /// <summary>
        /// Method which fixes deficiencies of clipping that came in 3.4 - in this case Tuple of DataUseOptions ant FGDataSourceOptions.
        /// </summary>
        /// <param name="stream">stream from a file.</param>
        /// <returns>a stream with fixed content</returns>
        private Stream RunStringPreprocessor(Stream stream)
        {
            using (StreamReader sr = new StreamReader(stream))		// read the file
            {
                string content = sr.ReadToEnd();					// read the string
                content = content.Replace("TupleOfGFDataSourceOptionsDataUseOptionsl_P5plMjy", "TupleOfGfDataSourceOptionsDataUseOptionsl_P5plMjy");

                byte[] byteArray = Encoding.UTF8.GetBytes(content);		// convert it to the stream of bytes
                return new MemoryStream(byteArray);						// create the memory stream
            }
        }
    }
}
