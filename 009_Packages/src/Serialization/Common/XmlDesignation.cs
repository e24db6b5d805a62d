/*
 * Converts a designation (a path of node names plus a description) to and from a data-contract XML
 * shape, and back again. The constructors copy path nodes into a string list and string metadata
 * into name/value pairs. Value metadata becomes base64 text of BinaryFormatter output. The
 * extension methods rebuild a Designation by parsing the string pairs and deserializing the value
 * blobs through a binder that only admits three known types. After reading, OnDeserialized
 * replaces any missing part with an empty container, so the rebuild never dereferences a null
 * member.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Toolbox.General.Metadata;
using Toolbox.General.EndpointTree;
using System.Linq;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using Toolbox.General.Data;
using Toolbox.General.Tools;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
  public static class XmlDesignationExtentions
  {
    public static IDesignation CreateDesignationFromXml(this XmlDesignation xmlDesignation)
    {
      var description = xmlDesignation.CreateDescriptionFromXmlDesignation();

      // XmlRigidPath is itself a List<string>, so it is passed straight through as the node
      // sequence.
      return new Designation(xmlDesignation.RigidPath, description);
    }

    public static Description CreateDescriptionFromXmlDesignation(this XmlDesignation xmlDesignation)
    {
      // Both sequences are LINQ queries. Each string pair is parsed and each base64 blob decoded
      // when Description consumes them.
      var description = new Description(from d in xmlDesignation.Description.StringDescription select d.GetAsObject(),
                                        from v in xmlDesignation.Description.ValueDescription.GetAsObjects() select v);

      return description;
    }
  }

  [DataContract(Name = "Designation", Namespace = "")]
  public class XmlDesignation
  {
    public XmlDesignation()
    {
    }

    public XmlDesignation(IRigidPath rigidPath, IDescription description)
    {
      RigidPath = new XmlRigidPath(rigidPath);
      Description = new XmlDescription(description);
    }

    [DataMember(Order = 0)]
    public XmlRigidPath RigidPath { get; set; }

    [DataMember(Order = 1)]
    public XmlDescription Description { get; set; }

    /// <summary>
    /// DataContractSerializer does not run constructors, so an element absent from the XML leaves
    /// its property null until this hook fills it.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext sc)
    {
      if (RigidPath == null)
        RigidPath = new XmlRigidPath();

      if (Description == null)
        Description = new XmlDescription();

      if (Description.StringDescription == null)
        Description.StringDescription = new XmlStringDescription();

      if (Description.ValueDescription == null)
        Description.ValueDescription = new XmlValueDescription();
    }
  }

  [CollectionDataContract(Name = "RigidPath", ItemName = "NodeName", Namespace = "")]
  public class XmlRigidPath : List<string>
  {
    public XmlRigidPath()
    {
    }

    public XmlRigidPath(IEnumerable<string> rigidPath) : base(rigidPath)
    {
    }
  }

  [DataContract(Name = "Description", Namespace = "")]
  public class XmlDescription
  {
    public XmlDescription()
    {
    }

    public XmlDescription(IDescription description)
    {
      // Only the Value of each dictionary entry is kept. The entry's Name and Value become the
      // pair, and the dictionary key itself is not written.
      StringDescription = new XmlStringDescription(from kvp in description.StringDescription select new XmlStringMetaData() { Name = kvp.Value.Name, Value = kvp.Value.Value });
      ValueDescription = new XmlValueDescription(description.ValueDescription.Values);
    }

    [DataMember(Order = 0)]
    public XmlStringDescription StringDescription { get; set; }

    [DataMember(Order = 1)]
    public XmlValueDescription ValueDescription { get; set; }
  }

  [CollectionDataContract(Name = "StringDescription", Namespace = "")]
  public class XmlStringDescription : List<XmlStringMetaData>
  {
    public XmlStringDescription() : base()
    {
    }

    public XmlStringDescription(IEnumerable<XmlStringMetaData> other) : base(other)
    {
    }
  }

  [CollectionDataContract(Name = "ValueDescription", Namespace = "")]
  public class XmlValueDescription : List<XmlValueMetaData>
  {
    /// <summary>
    /// Set only by the converting constructor, as the source to encode.
    /// </summary>
    private readonly IEnumerable<IDataMetaData> _toolboxObjects;

    public XmlValueDescription() : base()
    {
    }

    public XmlValueDescription(IEnumerable<IDataMetaData> other)
    {
      _toolboxObjects = other;
      InitializeFromTbObjects();
    }

    private void InitializeFromTbObjects()
    {
      // With a null source the list stays empty rather than throwing.
      if (_toolboxObjects != null)
      {
        foreach (var meta in _toolboxObjects)
        {
          BinaryFormatter bf = new BinaryFormatter();
          using (var mem = new MemoryStream())
          {
            bf.Serialize(mem, meta);
            // Name is copied out beside the blob so it can be read in the XML without decoding the
            // payload.
            Add(new XmlValueMetaData() { Name = meta.Name, MeasuredDataSerialized = Convert.ToBase64String(mem.ToArray()) });
          }
        }
      }
    }

    public List<IDataMetaData> GetAsObjects()
    {
      var list = new List<IDataMetaData>();

      // The binder limits deserialization to the allowed types. Any other type name throws and
      // aborts the whole call.
      BinaryFormatter bf = new BinaryFormatter { Binder = new ValueMetaDataBinder() };

      foreach (var item in this)
      {
        var bytes = Convert.FromBase64String(item.MeasuredDataSerialized);
        using (var mem = new MemoryStream(bytes))
        {
          var deserialized = bf.Deserialize(mem);
          var o = deserialized as MeasuredData;
          // For example, a MeasuredData whose Parameter is null or "" comes back with Parameter
          // "Duration"; a non-empty value is left as it is.
          if (o != null && string.IsNullOrEmpty(o.Parameter))
          {
            o.Parameter = "Duration";
          }

          // An object that is not IDataMetaData is added as null rather than skipped.
          list.Add(deserialized as IDataMetaData);
        }
      }
      return list;
    }

    /// <summary>Lets the formatter build only the types that value metadata is written with.</summary>
    private sealed class ValueMetaDataBinder : SerializationBinder
    {
      private static readonly Type[] Allowed = { typeof(MeasuredData), typeof(DataQualifier), typeof(SerializableUnitInfo) };

      public override Type BindToType(string assemblyName, string typeName)
      {
        // Types are matched on full name alone, and the assembly name is ignored.
        return Allowed.FirstOrDefault(x => x.FullName == typeName) ?? throw new SerializationException(typeName + " is not value metadata");
      }
    }
  }

  [DataContract(Name = "StringMetaData", Namespace = "")]
  public class XmlStringMetaData
  {
    [DataMember(Order = 0)]
    public string Name { get; set; }

    [DataMember(Order = 1)]
    public string Value { get; set; }

    public IStringMetaData GetAsObject()
    {
      // Parsing is delegated, so this class keeps only the raw Name and Value strings.
      return global::Toolbox.General.Helper.DesignationHelper.ParseStringMetaData(Name, Value);
    }
  }

  [DataContract(Name = "ValueMetaData", Namespace = "")]
  public class XmlValueMetaData
  {
    [DataMember(Order = 0)]
    public string Name { get; set; }

    /// <summary>
    /// Base64 text of one BinaryFormatter payload, produced by XmlValueDescription and read back by
    /// GetAsObjects.
    /// </summary>
    [DataMember(Order = 1)]
    public string MeasuredDataSerialized { get; set; }
  }
}
