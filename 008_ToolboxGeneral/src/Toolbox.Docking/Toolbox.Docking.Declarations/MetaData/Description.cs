/*
 * Holds a set of named metadata items in two dictionaries, one for text items and one for numeric
 * items. Both dictionaries use case-insensitive keys and stay null until first needed, and every
 * reader treats null as empty. The add methods merge a new item into an existing one of the same
 * name: text values become a multi-value item, and numeric values widen into a range. The set
 * operations compare items only through each item's own Equals and Cover. For serialization the
 * dictionaries are copied into two lists, and the lists are turned back into dictionaries after
 * reading. DescriptionOrdered wraps a copied Description together with a caption list that fixes
 * the order of its items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;

using RENDALOR.UoM.Interfaces;

using Toolbox.Declarations;
using Toolbox.General.MetaDataLibrary;
using Toolbox.General.Helper;

namespace Toolbox.General.Metadata
{
    /// <summary>
    /// The KnownType entries let the data-contract serializer read and write subclasses, such as
    /// Duration, inside the two persisted lists.
    /// </summary>
    [DataContract]
    [KnownType(typeof(MeasuredData))]
    [KnownType(typeof(Duration))]
    [KnownType(typeof(MetaDText))]
    [KnownType(typeof(MultiValueStringMetaData))]
    [KnownType(typeof(TransformedMetaDText))]
    public class Description : IDescription, IEquatable<IDescription>
    {
        #region fields

        /// <summary>
        /// Numeric items keyed by name. It stays null until the first numeric add, and null reads
        /// as empty.
        /// </summary>
        private Dictionary<string, IDataMetaData> _dataMetaData;
        /// <summary>
        /// Filled only by PrepareSerialization just before writing and read back by
        /// RestoreSerialized. At other times it may be null or stale.
        /// </summary>
        [DataMember(Name = "NumericMetadata")]
        private List<MeasuredData> _persistNumMetaData;
        [DataMember(Name = "StringMetadata")]
        private List<MetaDText> _persistStrMetaData;
        /// <summary>
        /// Text items keyed by name. It is null until first used, just like _dataMetaData.
        /// </summary>
        private Dictionary<string, IStringMetaData> _stringMetadata;

        #endregion

        #region constructors
        /// <summary>
        /// Leaves both dictionaries null, so the new instance reports no items.
        /// </summary>
        public Description()
        {
        }

        
        /// <summary>
        /// Items go through the merging add methods, so two inputs with the same name merge instead
        /// of throwing. A null sequence is skipped.
        /// </summary>
        public Description(IEnumerable<IStringMetaData> metadataText, IEnumerable<IDataMetaData> descriptors)
        {
            if (metadataText != null)
                foreach (var md in metadataText) AddStringMetaData(md);
            if (descriptors != null)
                foreach (var data in descriptors) AddNumericalMetaData(data);
        }

        /// <summary>
        /// The other description's item instances are added as they are, through the merging adds,
        /// so the copy shares those objects.
        /// </summary>
        public Description(IDescription description) : this(description.StringDescription.Values,
            description.ValueDescription.Values)
        {
        }

        #endregion
        #region IDescription implement

        public  IReadOnlyDictionary<string, IStringMetaData> StringDescription
        {
            // Never returns null. Without its own dictionary, it returns the empty dictionary of
            // the shared EmptyDescription.
            get { return _stringMetadata ?? EmptyDescription.StringDescription; }
        }

        public  IReadOnlyDictionary<string, IDataMetaData> ValueDescription
        {
            get { return _dataMetaData ?? EmptyDescription.ValueDescription; }
        }

        public IEnumerable<IMetaData> AllMetaData
        {
            get
            {
                // Builds a new list on each call, with text items first and numeric items after
                // them.
                var space = new List<IMetaData>();
                if (_stringMetadata != null) space.AddRange(_stringMetadata.Values);
                if (_dataMetaData != null) space.AddRange(_dataMetaData.Values);
                return space;
            }
        }

        public  bool IsEmpty()
        {
            return MetaDataCount == 0;
        }

        public int MetaDataCount
        {
            get
            {
                var space = _stringMetadata?.Count ?? 0;
                space += _dataMetaData?.Count ?? 0;
                return space;
            }
        }

        /// <summary>
        /// Keeps this side's items that are Equal to some item of other. Other's items that have no
        /// match are not added.
        /// </summary>
        public  IDescription Intersect(IDescription other)
        {
            var unumStrMdata = StringDescription.Values.Where(myS => other.StringDescription.Values.Any(x=>x.Equals(myS)));
            var unumMetadata = ValueDescription.Values.Where(myN => other.ValueDescription.Values.Any(x=>x.Equals(myN)));
            
            var desc = new Description(unumStrMdata, unumMetadata);
            return desc;
        }

        /// <summary>
        /// Keeps each own item that covers at least one item of other. Own items that cover nothing
        /// are dropped.
        /// </summary>
        public  IDescription Coverage(IDescription other)
        {
            var strMatch = StringDescription.Values.Where(myStr=> other.StringDescription.Values.Any(myStr.Cover));
            var numMatch = ValueDescription.Values.Where(myN=> other.ValueDescription.Values.Any(myN.Cover));
            var desc = new Description(strMatch, numMatch);
            return desc;
        }

        /// <summary>
        /// True when every item of other is covered by some own item. An empty other is covered by
        /// any description. The count checks reject early when other has more items of one kind.
        /// </summary>
        public  bool Covers(IDescription other)
        {
            if (StringDescription.Count < other.StringDescription.Count)
                return false;
            if (ValueDescription.Count < other.ValueDescription.Count)
                return false;

            //Attributes. Parameter and string values.
            var strMatch = other.StringDescription.Values.All(otherStrMd => StringDescription.Values.Any(myStr => myStr.Cover(otherStrMd)));

            var numMatch = other.ValueDescription.Values.All(otherDataMd =>
                ValueDescription.Values.Any(myStr => myStr.Cover(otherDataMd)));

            return strMatch && numMatch;
        }

        /// <summary>
        /// The mirror of Covers: every own item must cover some item of other. An empty description
        /// is satisfied by anything.
        /// </summary>
        public  bool Satisfied(IDescription other)
        {
            if (StringDescription.Count > other.StringDescription.Count)
                return false;
            if (ValueDescription.Count > other.ValueDescription.Count)
                return false;

            var strMatch = StringDescription.Values.All(myStr => other.StringDescription.Values.Any(myStr.Cover));

            var numMatch = ValueDescription.Values.All(myData =>
                other.ValueDescription.Values.Any(myData.Cover));

            return strMatch && numMatch;
        }

        /// <summary>
        /// Needs every item of other to have an Equal item here. Unlike Covers, it uses exact
        /// equality and not range coverage.
        /// </summary>
        public  bool Contains(IDescription other) //similar to satisfied
        {
            var myStringMetadata = StringDescription.Values.ToList();
            var otherStrings = other.StringDescription.Values.ToList();
            if (otherStrings.Count > myStringMetadata.Count)
                return false;

            var myNumMetadata = ValueDescription.Values.ToList();
            var otherNums = other.ValueDescription.Values.ToList();
            if (otherNums.Count > myNumMetadata.Count)
                return false;

            // returns false if string MD does not exist
            if (otherStrings.Any(otherStr => myStringMetadata.All(x => !x.Equals(otherStr))))
                return false;
            // returns false if  numerical MD does not exist
            if (otherNums.Any(otherStr => myNumMetadata.All(x => !x.Equals(otherStr))))
                return false;

            return true;
        }

        /// <summary>
        /// Numeric keys are stored with a capitalized first letter by AddNumericalMetaData, so they
        /// can differ in case from the item's Name.
        /// </summary>
        public  IEnumerable<string> AllNames
        {
            get
            {
                var space = new List<string>();
                if (_stringMetadata != null) space.AddRange(_stringMetadata.Keys);
                if (_dataMetaData != null) space.AddRange(_dataMetaData.Keys);
                return space;
            }
        }

        /// <summary>
        /// One shared, lazily built instance whose two dictionaries exist but are empty. The
        /// property getters fall back to it.
        /// </summary>
        public static  IDescription EmptyDescription => LazyDesc.Value;
        #endregion
       
        #region also implement Equals

        [OnSerializing]
        private  void PrepareSerialization(StreamingContext sc)
        {
            // Empty dictionaries are written as null, so after reading them back the result is
            // again empty.
            _persistStrMetaData = _stringMetadata is null || _stringMetadata.Count ==0
                ? null
                : _stringMetadata.Values.Select(MetaDText.GetNewTextMetaData).ToList();

            _persistNumMetaData = _dataMetaData is null || _dataMetaData.Count == 0 ? null : _dataMetaData.Values.Select(d => new MeasuredData(d)).ToList();
        }


        /// <summary>
        /// Rebuilds the dictionaries keyed by each item's Name. Add throws ArgumentException if two
        /// persisted items share a name that differs only in case.
        /// </summary>
        [OnDeserialized]
        private  void RestoreSerialized(StreamingContext sc)
        {
            if (_persistStrMetaData != null)
            {
                _stringMetadata = CreateStrMdDic();
                foreach (var mText in _persistStrMetaData) _stringMetadata.Add(mText.Name, mText);
            }
            if (_persistNumMetaData != null)
            {
                _dataMetaData = CreateNumMdDic();
                foreach (var mData in _persistNumMetaData) _dataMetaData.Add(mData.Name, mData);
            }
        }

        /// <summary>
        /// The case-insensitive comparer makes "Length" and "length" one key.
        /// </summary>
        private static  Dictionary<string, IStringMetaData> CreateStrMdDic()
        {
            return new Dictionary<string, IStringMetaData>(StringComparer.InvariantCultureIgnoreCase);
        }

        private static  Dictionary<string, IDataMetaData> CreateNumMdDic()
        {
            return new Dictionary<string, IDataMetaData>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Overwrites any item of that name outright, with no merging, unlike AddStringMetaData.
        /// </summary>
        public void ReplaceStringMetaData(IStringMetaData stringMetaData)
        {
            if (_stringMetadata == null) _stringMetadata = CreateStrMdDic();
            _stringMetadata[stringMetaData.Name] = stringMetaData;
        }

        /// <summary>
        /// Overwrites by Name as given. The first letter is not capitalized here.
        /// </summary>
        public void ReplaceNumMetaData(IDataMetaData numMetaData)
        {
            if (_dataMetaData == null) _dataMetaData = CreateNumMdDic();
            _dataMetaData[numMetaData.Name] = numMetaData;
        }

        /// <summary>
        /// Called only when the EmptyDescription instance is built, so that instance exposes real
        /// empty dictionaries.
        /// </summary>
        private  void CreateObjects()
        {
            _dataMetaData = CreateNumMdDic();
            _stringMetadata = CreateStrMdDic();
        }

        /// <summary>
        /// Combines two values into one span. Each side gives its explicit bound or, if it has
        /// none, its single Value. For example, value 5 with range 3..8 gives min 3, max 8 and mean
        /// null. Value 5 with value 5 gives min = max = 5, which collapses to mean 5 with no
        /// bounds.
        /// </summary>
        private void MergeData(Data.IData data1, Data.IData data2, out double? mean, out double? min, out double? max)
        {
            mean = null;
            min = data1.MinValue ?? data1.Value;
            max = data1.MaxValue ?? data1.Value;

            if (data2.MinValue != null)
            {
                if (min == null || min > data2.MinValue) min = data2.MinValue;
            }
            else
            {
                if (min == null || min > data2.Value) min = data2.Value;
            }

            if (data2.MaxValue != null)
            {
                if (max == null || max < data2.MaxValue) max = data2.MaxValue;
            }
            else
            {
                if (max == null || max < data2.Value) max = data2.Value;
            }

            // Only when both bounds exist and compare equal does the result become a single value.
            // Otherwise mean stays null and the bounds are kept.
            if (min.HasValue && max.HasValue)
            {
                if (RENDALOR.Math.Base.MathBase.EqualValues(min.Value, max.Value))
                {
                    mean = (min.Value + max.Value) / 2.0;
                    min = null;
                    max = null;
                }
            }
        }
   

        /// <summary>
        /// Text is tested first, so an item that implements both interfaces is stored as text. Any
        /// other kind throws ArgumentException.
        /// </summary>
        public  void AddMetaData(IMetaData metaData)
        {
            switch (metaData)
            {
                case IStringMetaData sMetaData:
                    AddStringMetaData(sMetaData);
                    break;
                case IDataMetaData dMetaData:
                    AddNumericalMetaData(dMetaData);
                    break;
                default:
                    throw new ArgumentException($"Unknown metadata type: {metaData}");
            }
        }

        /// <summary>
        /// If an item of that name exists and covers the new one, nothing changes. Otherwise the
        /// new value is converted to the existing unit and merged into a fresh range item. For
        /// example, existing 10 plus new 20 in the same unit, when not covered, gives range 10..20
        /// under the existing unit.
        /// </summary>
        public  void AddNumericalMetaData(IDataMetaData data)
        {
            if (_dataMetaData == null) _dataMetaData = CreateNumMdDic();
            var str = data.Name;
            // Only the first character is upper-cased: "length" becomes the key "Length". An empty
            // name stays empty.
            if (str.Length > 0) str = char.ToUpper(str[0]) +str.Substring(1);
            if (_dataMetaData.TryGetValue(str, out var create))
            {

                if (create.Cover(data)) return;

                Data.IData unit = data;
              
                if (!Equals(data.Unit, create.Unit))
                     unit = Data.ToolboxGeneralDataTools.ConvertData(data, create.Unit, string.Empty);
               // A null result from unit conversion drops the new item and keeps the existing one
               // unchanged.
               if(unit == null) return;

                MergeData(create, unit, out var val, out var min, out var max);
                // The merged item is built under the key name, which the MeasuredData caption
                // constructor passes through UnifyCaption. All qualifiers are set to None.
                _dataMetaData[str] = 
                (new MeasuredData(str, new Data.ToolboxData(val, Data.DataQualifier.None, create.Unit, min,
                    Data.DataQualifier.None,
                    max, Data.DataQualifier.None)));
                return;
            }
          
            // A first item of this name is stored as the same instance, keeping its own Name.
            _dataMetaData.Add(str, data);
        }


        /// <summary>
        /// Wraps the data with the caption, which passes through UnifyCaption, and then merges it
        /// like any other numeric item.
        /// </summary>
        public  void AddNumericalMetaData(string metaDataLabel, Data.IData data)
        {
            var descr = new MeasuredData(metaDataLabel, data);
            AddNumericalMetaData(descr);
            return;
        }


        /// <summary>
        /// Merge rules for a name that already exists. An existing multi-value item takes the union
        /// of values. An existing single value plus a new multi-value item gives their union. Two
        /// different single values give a two-value item. For example, "Red" then "Blue" gives
        /// {Red, Blue}, and a later "red" changes nothing.
        /// </summary>
        public  void AddStringMetaData(IStringMetaData data)
        {

            if (_stringMetadata == null)
            {
                _stringMetadata = CreateStrMdDic();
                _stringMetadata.Add(data.Name, data);
                return;
            }


            //test wheter not already exists
            if (!_stringMetadata.TryGetValue(data.Name, out var current))
            {
                _stringMetadata.Add(data.Name, data);
                return;
            }

            // The HashSet ignores case, so values that differ only in letter case count once.
            if (current is IMultiValueStringMetaData multiValue)
            {
                var space = new HashSet<string>(multiValue.Values, StringComparer.InvariantCultureIgnoreCase);
                if(data is IMultiValueStringMetaData newMultiData)
                    space.UnionWith(newMultiData.Values);
                else 
                    space.Add(data.Value);

                //multiValue values are equal to union splace - nothing to add
                if(multiValue.Values.Count == space.Count) return;
                //create new multivalue and finish
                _stringMetadata[data.Name] = new MultiValueStringMetaData(data.Name, space);
                return;
            }
            if (data is IMultiValueStringMetaData multiValueNew)
            {
                var space = new HashSet<string>(multiValueNew.Values, StringComparer.InvariantCultureIgnoreCase){
                    current.Value};
                _stringMetadata[data.Name] = new MultiValueStringMetaData(data.Name, space);
                return;
            }
            // The comparison ignores case, so "Red" and "red" count as the same value and nothing
            // is added.
            if (current.Value.Equals(data.Value, StringComparison.InvariantCultureIgnoreCase)) return;
            _stringMetadata[data.Name] = new MultiValueStringMetaData(data.Name, new[]{current.Value, data.Value});

        }


        /// <summary>
        /// A null value adds nothing and returns null. Without a library, "&lt;OR&gt;" splits the
        /// value into alternatives and empty parts are removed: "Red&lt;OR&gt;Blue" gives Red and
        /// Blue. The returned item is the one that was built, which can differ from the stored item
        /// after a merge.
        /// </summary>
        public  IStringMetaData AddStringMetaData(string metadataLabel, string metaDataValue, ToolboxMetaDataLibrary  library = null)
        {
            if (metaDataValue is null) return null;
            IStringMetaData descr;
            if (library == null)
                descr = metaDataValue.Contains("<OR>")
                    ? (MetaDText) new MultiValueStringMetaData(metadataLabel, metaDataValue.Split(new []{"<OR>"}, StringSplitOptions.RemoveEmptyEntries))
                    : new MetaDText(metadataLabel, metaDataValue);
            else
                descr = new MetaDText(metadataLabel, metaDataValue, library);

            AddStringMetaData(descr);
            return descr;
        }

        /// <summary>
        /// A null or empty sequence is ignored. A single value goes through the string overload, so
        /// "&lt;OR&gt;" splitting applies to it. Two or more values form a multi-value item without
        /// splitting.
        /// </summary>
        public  void AddStringMetaData(string metadataLabel, IEnumerable<string> metaDataValues)
        {
            if (metaDataValues == null) return;
            var values = metaDataValues as string[] ?? metaDataValues.ToArray();
            if (!values.Any()) return;
            if (values.Length == 1)
            {
                AddStringMetaData(metadataLabel, values[0]);
                return;
            }

            var descr = new MultiValueStringMetaData(metadataLabel, values);
            AddStringMetaData(descr);
        }


        /// <summary>
        /// Nulls the dictionaries instead of emptying them, so readers fall back to
        /// EmptyDescription.
        /// </summary>
        public  void Clear()
        {
            _dataMetaData = null;
            _stringMetadata = null;
        }

        /// <summary>
        /// The check goes through the properties, so a null dictionary reads as empty and Remove is
        /// never called on null. When a caption exists as both text and numeric, only the text item
        /// is removed.
        /// </summary>
        public  void RemoveDescription(string caption)
        {
            if (StringDescription.ContainsKey(caption)) _stringMetadata.Remove(caption);
            else
            {
                if (ValueDescription.ContainsKey(caption)) _dataMetaData.Remove(caption);
            }
        }

        /// <summary>
        /// The items must match in count and each own item needs an Equal item in other. Order does
        /// not matter.
        /// </summary>
        public  bool Equals(IDescription other)
        {

            //different item count
            if (other == null) return false;
            var mMetadata = AllMetaData.ToList();
            var otherMd = other.AllMetaData.ToList();
            if (mMetadata.Count != otherMd.Count) return false;
    
            //any mData without match
            return mMetadata.All(mMd =>
                otherMd.Any(oMd => oMd.Equals(mMd)));
        }

        /// <summary>
        /// Text items come first, then numeric items, joined by "#".
        /// </summary>
        public override string ToString()
        {
            return string.Join("#", AllMetaData);
        }

        /// <summary>
        /// Merges each of other's items through the add methods, so names that already exist are
        /// combined, not replaced.
        /// </summary>
        public  void AppendDescription(IDescription other)
        {
            foreach (var k in other.StringDescription.Keys)
            {
                AddStringMetaData(other.StringDescription[k]);
            }
            foreach (var k in other.ValueDescription.Keys)
            {
                AddNumericalMetaData(other.ValueDescription[k]);
            }
        }

        /// <summary>
        /// Existing names are overwritten with other's item without merging. New names go through
        /// the merging add, which also creates a missing dictionary. This is why the indexer lines
        /// run only after the ContainsKey check through the property.
        /// </summary>
        public  void AddOrUpdate(IDescription other)
        {
            foreach (var sData in other.StringDescription)
            {
                if(StringDescription.ContainsKey(sData.Key))
                    _stringMetadata[sData.Key]= sData.Value;
                else AddStringMetaData(sData.Value);
            }

            foreach (var nDta in other.ValueDescription)
            {
                if (ValueDescription.ContainsKey(nDta.Key))
                    _dataMetaData[nDta.Key] = nDta.Value;
                else AddNumericalMetaData(nDta.Value);
            }
        }

    #endregion

    /// <summary>
    /// Built once in thread-safe mode on first access to EmptyDescription.
    /// </summary>
    private static readonly Lazy<Description> LazyDesc = new Lazy<Description>(() =>
    {
        var instance = new Description();
        instance.CreateObjects();
        return instance;
    }, true);
}

    /// <summary>
    /// Exposes a Description's items in a fixed caption order. Ordering affects only AllMetaData,
    /// AllNames, MetaDataCount and ToString. The set operations delegate to the wrapped
    /// Description.
    /// </summary>
    [DataContract(Name = "DescriptionOrdered")]
    [KnownType(typeof(List<string>))]
    public class DescriptionOrdered : IDescription, IEquatable<IDescription>
    {
        #region constructors

        public DescriptionOrdered(IDescription description, IReadOnlyCollection<String> captionOrder)
        {
            // Throws ArgumentException when the number of names and the number of captions differ.
            if (description.AllNames.Count() != captionOrder.Count)
                throw new ArgumentException("Different count of descriptions and order");
            _description = new Description(description);
            _captionOrder = new List<string>(captionOrder);

            // Reading OrderedMetadata here makes a caption that names no item throw
            // KeyNotFoundException during construction.
            var mtadata = OrderedMetadata;

        }
        #endregion
        #region fields
        /// <summary>
        /// Order places the caption list before the wrapped description in the serialized form.
        /// </summary>
        [DataMember(Name = "_capptionOrder", Order = 0)]
        private List<string> _captionOrder;

        [DataMember(Name = "_desription", Order = 1)]
        private Description _description;

        #endregion

        private Description Description
        {
            get
            {
                // Replaces a null field with an empty Description, so the delegating members never
                // call through null.
                if(_description == null) _description = new Description();

                return _description;
            }
        }

        public IEnumerable<IMetaData> OrderedMetadata
        {
            get
            {
                var header = new List<IMetaData>();
                // Each caption is looked up as text first, then as numeric, without case
                // sensitivity. A caption found in neither throws KeyNotFoundException.
                foreach (var caption in _captionOrder)
                {
                    if(Description.StringDescription.ContainsKey(caption))
                        header.Add(Description.StringDescription[caption]);
                    else
                        header.Add(Description.ValueDescription[caption]);
                }

                return header;
            }
        }

        /// <summary>
        /// A null caption list reads as empty.
        /// </summary>
        public IReadOnlyCollection<string> OrderedCaptions => _captionOrder ?? new List<string>();

        public IReadOnlyDictionary<string, IStringMetaData> StringDescription => Description.StringDescription;

        public IReadOnlyDictionary<string, IDataMetaData> ValueDescription => (Description)?.ValueDescription;

        public IEnumerable<IMetaData> AllMetaData => OrderedMetadata;

        public bool IsEmpty()
        {
            return Description.IsEmpty();
        }

        /// <summary>
        /// Counts captions, not items. The constructor's count check keeps the two equal.
        /// </summary>
        public int MetaDataCount => _captionOrder.Count;

        /// <summary>
        /// Comparison and set operations ignore the caption order and use the wrapped description.
        /// </summary>
        public IDescription Intersect(IDescription other)
        {
           return Description.Intersect(other);
        }

        public IDescription Coverage(IDescription other)
        {
            return Description.Coverage(other);
        }

        public bool Covers(IDescription other)
        {
            return Description.Covers(other);
        }

        public bool Satisfied(IDescription other)
        {
            return Description.Satisfied(other);
        }

        public bool Contains(IDescription other)
        {
            return Description.Contains(other);
        }

        public IEnumerable<string> AllNames => OrderedCaptions;

        /// <summary>
        /// Compares the ordered items by membership only, so two descriptions with the same items
        /// in a different order are Equal.
        /// </summary>
        public bool Equals(IDescription other)
        {
            //different item count
            if (other == null) return false;
            var mMetadata = AllMetaData.ToList();
            var otherMd = other.AllMetaData.ToList();
            if (mMetadata.Count != otherMd.Count) return false;

            //any mData without match
            return mMetadata.All(mMd =>
                otherMd.Any(oMd => oMd.Equals(mMd)));
        }

        public override string ToString()
        {
            var descriptions = OrderedMetadata.Select(x => x.ToString());
            // Joins the items with a single backslash, in caption order.
            return string.Join(@"\", descriptions);
        }
    }
}
