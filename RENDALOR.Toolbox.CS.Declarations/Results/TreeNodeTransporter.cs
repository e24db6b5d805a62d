using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Collects the metadata of the tree nodes sent in one transport, once each: a node refers to its metadata by the id
    /// given here. Safe to use from several threads.
    /// </summary>
    [DataContract]
    public class TreeNodeTransporter
    {
        private readonly object _lock = new object();

        private readonly Dictionary<Tuple<string, IDataMetaData>, int> _numIds = new Dictionary<Tuple<string, IDataMetaData>, int>();

        private readonly Dictionary<IStringMetaData, int> _strIds = new Dictionary<IStringMetaData, int>();

        /// <summary>
        /// The numeric metadata (with the caption of their node), indexed by id.
        /// </summary>
        [DataMember]
        public List<Tuple<string, IDataMetaData>> NumMetaData { get; private set; } = new List<Tuple<string, IDataMetaData>>();

        /// <summary>
        /// The string metadata, indexed by id.
        /// </summary>
        [DataMember]
        public List<IStringMetaData> StrMetaData { get; private set; } = new List<IStringMetaData>();

        public int GetNumMdId(string caption, IDataMetaData metaData)
        {
            var key = Tuple.Create(caption, metaData);
            lock (_lock)
            {
                if (!_numIds.TryGetValue(key, out int id))
                {
                    id = NumMetaData.Count;
                    NumMetaData.Add(key);
                    _numIds.Add(key, id);
                }
                return id;
            }
        }

        public int GetStrMdId(IStringMetaData metaData)
        {
            lock (_lock)
            {
                if (!_strIds.TryGetValue(metaData, out int id))
                {
                    id = StrMetaData.Count;
                    StrMetaData.Add(metaData);
                    _strIds.Add(metaData, id);
                }
                return id;
            }
        }
    }
}
