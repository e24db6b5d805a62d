/*
 * Pairs a numeric ToolboxData value with a caption, which serves as the item's Name. Equality uses
 * an ordinal name comparison and then the data. Cover ignores case in the name and checks whether
 * this range contains the other value. Sorting uses the type order first, then the name, then the
 * data. A process-wide concurrent registry keyed by name and caption returns whichever instance
 * was registered first for a pair.
 */
using System;
using System.Collections.Concurrent;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.General.Helper;

namespace Toolbox.General.Metadata
{
    /// <summary>
    /// Container for Description and double value.
    /// </summary>
    [Serializable]
    public class MeasuredData : ToolboxData, IDataMetaData
    {
        /// <summary>
        /// The outer key is the item Name and the inner key is a caption. The registry is static,
        /// so all threads share it.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, IDataMetaData>> UnifyDictionary
            = new ConcurrentDictionary<string, ConcurrentDictionary<string, IDataMetaData>>();

        #region fields

        private string _parameter;

        #endregion

        #region constructors

        public MeasuredData(string parameter, IUnitInfo unit) : base(unit)
        {
            Parameter = parameter;
        }

        public MeasuredData(IScalarData sData) : base(sData)
        {
        }

        public MeasuredData(IDataMetaData mData) : base(mData)
        {
            Parameter = mData.Name;
        }

        public MeasuredData()
        {
        }

        /// <summary>
        /// Only this constructor passes the caption through UnifyCaption. The other constructors
        /// keep names as given.
        /// </summary>
        public MeasuredData(string caption, IData data) : base(data)
        {
            Parameter = caption.UnifyCaption();
        }

        /// <summary>
        /// Caption of metadata
        /// </summary>
        public string Parameter
        {
            get => _parameter;
            set => _parameter = value;
        }

        #endregion

        /// <summary>
        /// Text items, with order 1, sort before numeric items, with order 2. If the names match
        /// and other is not numeric, the result is 0.
        /// </summary>
        public int CompareTo(IMetaData other)
        {
            var comp = TypeOrder.CompareTo(other.TypeOrder);
            if (comp != 0) return comp;
            comp = string.Compare(Name, other.Name, StringComparison.Ordinal);
            if (comp != 0) return comp;
            if (!(other is IDataMetaData otherNd)) return comp;
            return this.CompareData(otherNd, string.Empty);
        }

        public int TypeOrder => MetaDataSortOrder.NumMetaDataOrder;

        public bool Equals(IMetaData other)
        {
            // Only MeasuredData instances, including subclasses, can be equal to this item.
            return other is MeasuredData myNum && Equals(myNum);
        }

        public string Name => Parameter;

        public bool Equals(IDataMetaData other)
        {
            // The name comparison is case-sensitive here but case-insensitive in Cover, so
            // "Length" and "length" can cover each other without being Equal.
            if (other == null || !string.Equals(Name, other.Name, StringComparison.Ordinal)) return false;
            return this.EqualData(other as IData, string.Empty);
        }

        public bool Cover(IDataMetaData other)
        {
            if (!Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase)) return false;

            return this.RangeContains(other, string.Empty);
        }

        public static MeasuredData GetNewNumMetadata(IDataMetaData mData)
        {
            return new MeasuredData(mData);
        }

        #region ICloneable implements

        public override object Clone()
        {
            return new MeasuredData(this);
        }

        #endregion

        #region override methods

        public override void Clear()
        {
            base.Clear();
            Parameter = string.Empty;
        }

        public override string ToString()
        {
            return Parameter + "=" + base.ToString();
        }

        /// <summary>
        /// The hash uses only Parameter, so Equal items, which share the exact name, hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Parameter?.GetHashCode() ?? 0;
        }

        #endregion

        /// <summary>
        /// Unify given metadata instance - returns the instance already registered under the caption, if there is one.
        /// UnifyDictionary Layer one - metadata name, Layer two - captions
        /// </summary>
        public static IDataMetaData  UnifyInstanceByCaption(string caption, IDataMetaData  dataMd, out string existingCaption)
        {
            // The first instance stored for a name and caption wins. The update delegate returns
            // the stored instance, so later calls ignore dataMd. existingCaption receives the key
            // handed to the delegates, which is the given caption.
            var captionDict = UnifyDictionary.GetOrAdd(dataMd.Name, s => new ConcurrentDictionary<string,IDataMetaData >());
            var existingStr = string.Empty;
            var unify = captionDict.AddOrUpdate(
                caption,
                s =>
                {
                    existingStr = s;
                    return dataMd;
                },
                (s, data) =>
                {
                    existingStr = s;
                    return data;
                });
            existingCaption = existingStr;
            return unify;
        }
    }
}
