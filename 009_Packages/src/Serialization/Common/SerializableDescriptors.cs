/*
 * Defines the data contracts for a descriptor's list of scalar values, each made of a unit and an
 * optional number. The unit object is not written directly: before serialization
 * InitializeUnitAsString turns Unit into UnitAsString text, and after deserialization
 * InitializeUnit rebuilds Unit from that text. The conversion methods then produce scalar data
 * with a value for continuous units, scalar data without a value for categorical units, or null.
 */
using RENDALOR.UoM.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Toolbox.General.Data;
using Toolbox.General.Tools;
using RENDALOR.Toolbox.Interfaces.Extensions;

namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
  [DataContract(Name = "Descriptor", Namespace = "")]
  public class QsarDescriptorSerializable
  {
    [DataMember(Name = "DataValueList")]
    public QsarDescriptorDataValueListSerializable DataList { get; set; }
  }

  [CollectionDataContract(Namespace = "")]
  public class QsarDescriptorDataValueListSerializable : List<SerializableScalarData>
  {
    public QsarDescriptorDataValueListSerializable() : base() { }
  }

  [DataContract(Name = "DataValue", Namespace = "")]
  public class SerializableScalarData
  {
    public SerializableScalarData()
    {
    }

    public SerializableScalarData(IUnitInfo unit, double? value)
    {
      Unit = unit;
      Value = value;
    }

    [DataMember(Order = 0, EmitDefaultValue = false, Name = "Unit")]
    public string UnitAsString { get; set; }

    [DataMember(Order = 1, EmitDefaultValue = false, Name = "Value")]
    public Nullable<double> Value { get; set; }

    public IUnitInfo Unit { get; set; }

    /// <summary>
    /// A missing unit is invalid, and a continuous unit also needs a value. Any other unit is valid
    /// even without a value.
    /// </summary>
    public bool IsValid()
    {
      if (Unit == null)
        return false;

      else if (Unit.ValueType.IsContinuousData())
      {
        return Value.HasValue;
      }

      return true;
    }

    public IScalarData ToNewScalarData()
    {
      if (Unit == null)
        return null;

      else if (Unit.ValueType.IsContinuousData())
      {
        return new ScalarData(Value, Unit);
      }

      else if (Unit.IsCategoricalData())
      {
        // Categorical data keep only the unit, so any stored Value is dropped here.
        return new ScalarData(null, Unit);
      }

      return null;
    }

    public global::Toolbox.Docking.Api.Data.TbScalarData ToTbScalarData()
    {
      var newScalar = this.ToNewScalarData();
      return newScalar?.ToScalarData();
    }

    [OnDeserialized]
    void InitializeUnit(StreamingContext sc)
    {
      // An empty or missing unit string leaves Unit null, which makes IsValid return false and
      // ToNewScalarData return null.
      if (!string.IsNullOrEmpty(UnitAsString))
      {
        Unit = SerializableUnitInfo.Deserialize(UnitAsString);
      }
    }

    [OnSerializing]
    void InitializeUnitAsString(StreamingContext sc)
    {
      if (Unit != null)
      {
        UnitAsString = SerializableUnitInfo.SerializeUnit(Unit);
      }
    }
  }
}
