/*
 * Converts between the Tb* transfer types (scales, units, scalar and ranged data, metadata) and
 * the toolbox unit-of-measure types, in both directions. Conversions into the toolbox resolve
 * units through the supplied IFamilyGroup, either by family name and unit string or by scale
 * identity. Conversions out of the toolbox build new TbUnit values from family name and unit.
 * Scale conversions dispatch on ratio, nominal and ordinal kinds and throw ArgumentException for
 * any other kind. Most methods return null on null input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Interfaces.Extensions;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Units;
using Toolbox.General.Data;
using Toolbox.General.Helper;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Interfaces.Extensions
{
  public static class DataTools
  {
    /// <summary>
    /// The as cast yields null when the family found for the scale identity is not a qualitative
    /// family.
    /// </summary>
    public static IQualitativeFamily ToQualitativeFamily(this TbQualitativeScale scale, IFamilyGroup familyGroup)
    {
      return familyGroup.FamilyByGuid(scale.Identity) as IQualitativeFamily;
    }

    public static IUnitInfo ToInfo(this TbScale tbScale, IFamilyGroup familyGroup)
    {
      // A ratio scale resolves to the unit named by its own base unit; any other scale falls back
      // to the base unit of the family with the same identity.
      if (tbScale is TbRatioScale ratio)
        return familyGroup.Unit(ratio.Name, ratio.BaseUnit);
      return familyGroup.FamilyByGuid(tbScale.Identity).BaseUnit;
    }

    public static IUnitInfo ToInfo(this TbUnit unit, IFamilyGroup familyGroup)
    {
      return unit == null ? null : familyGroup.Unit(unit.FamilyName, unit.Unit);
    }

    public static ScaleDeclaration ToScaleDeclaration(this TbScale tbScale)
    {
      if (tbScale == null)
        return null;
      // Ratio scales are handled first because they carry a base unit; qualitative scales carry
      // labels instead.
      if (tbScale is TbRatioScale tbRatioScale)
        return new RatioScaleDeclaration
        {
          FamilyGroup = tbRatioScale.FamilyGroup,
          Identity = tbRatioScale.Identity,
          Name = tbRatioScale.Name,
          BaseUnit = tbRatioScale.BaseUnit
        };
      if (!(tbScale is TbQualitativeScale tbQualitativeScale))
        throw new ArgumentException("Unknown scale scale: " + tbScale);
      QualitativeScaleDeclaration scaleDeclaration;
      // Only nominal and ordinal qualitative scales are mapped, and the shared fields are filled
      // after the switch for both.
      switch (tbQualitativeScale)
      {
      case TbNominalScale _:
        scaleDeclaration = new NominalScaleDeclaration();
        break;
      case TbOrdinalScale _:
        scaleDeclaration = new OrdinalScaleDeclaration();
        break;
      default:
        throw new ArgumentException("Unknown quantitative scale: " + tbScale);
      }
      scaleDeclaration.FamilyGroup = tbScale.FamilyGroup;
      scaleDeclaration.Identity = tbScale.Identity;
      scaleDeclaration.Name = tbScale.Name;
      // The labels go into a new list, so later changes to the declaration's list do not reach the
      // source scale.
      scaleDeclaration.Labels = new List<string>(tbQualitativeScale.Labels);
      return scaleDeclaration;
    }

    public static IScalarData ToToolboxScalar(this TbScalarData scalarData, IFamilyGroup familyGroup)
    {
      if (scalarData == null)
        return null;
      // TbData is a TbScalarData with a min/max range, so it goes through ToToolboxData to keep
      // that range.
      if (scalarData is TbData td)
        return ToToolboxData(td, familyGroup);
      IUnitInfo info = familyGroup.Unit(scalarData.Unit.FamilyName, scalarData.Unit.Unit);
      return  new ScalarData(scalarData.Value, scalarData.Qualifier.ToDataQualifier(), info);
    }

    public static IData ToToolboxData(this TbData data, IFamilyGroup familyGroup)
    {
      if (data == null)
        return null;
      IUnitInfo info = familyGroup.Unit(data.Unit.FamilyName, data.Unit.Unit);
      return new ToolboxData(data.Value, data.Qualifier.ToDataQualifier(), info, data.MinValue, data.MinQualifier.ToDataQualifier(), data.MaxValue, data.MaxQualifier.ToDataQualifier());
    }

    public static IDescription ToDescription(this TbMetadata metadata, IFamilyGroup familyGroup)
    {
      if (metadata == null)
        return null;
      // Either metadata dictionary may be null, and then null is passed for that part; each string
      // entry is parsed by DesignationHelper, and each value entry becomes MeasuredData holding
      // the converted data.
      return new Description(metadata.StringMetadata?.Select(kv => DesignationHelper.ParseStringMetaData(kv.Key, kv.Value)), metadata.ValueMetadata?.Select(kv => new MeasuredData(kv.Key, kv.Value.ToToolboxData(familyGroup))));
    }

    public static TbUnit ToTbUnit(this IUnitInfo unitInfo)
    {
      return unitInfo == null ? null : new TbUnit(unitInfo.FamilyName, unitInfo.Unit);
    }

    public static TbScale ToScale(this IUnitInfo unitInfo)
    {
      // Uses the family's declaration but passes the unit info's own unit as base unit, so a ratio
      // family declared in "g" and converted from a "kg" unit info gives a TbRatioScale with base
      // unit "kg".
      return unitInfo.Family.GetDeclaration().ToScale(unitInfo.Unit);
    }

    public static TbScale ToScale(this IUnitFamily unitFamily)
    {
      return unitFamily.GetDeclaration().ToScale(unitFamily.BaseUnitString);
    }

    public static TbScale ToScale(this ScaleDeclaration tbScale, string baseUnit = null)
    {
      if (tbScale == null)
        return null;
      // A non-null baseUnit argument overrides the declaration's base unit; qualitative scales
      // ignore it.
      if (tbScale is RatioScaleDeclaration ratio)
        return new TbRatioScale(ratio.Name, ratio.FamilyGroup, ratio.Identity, baseUnit ?? ratio.BaseUnit);
      if (!(tbScale is QualitativeScaleDeclaration qualitative))
        throw new ArgumentException("Unknown scale scale: " + tbScale);
      switch (qualitative)
      {
      case NominalScaleDeclaration n:
        return new TbNominalScale(n.Name, n.FamilyGroup, n.Identity, n.Labels.ToList());
      case OrdinalScaleDeclaration o:
        return new TbOrdinalScale(o.Name, o.FamilyGroup, o.Identity, o.Labels.ToList());
      default:
        throw new ArgumentException("Unknown quantitative scale: " + tbScale);
      }
    }

    public static TbUnit ToTbUnit(this TbScale tbScale)
    {
      if (tbScale is TbRatioScale ratio)
        return new TbUnit(ratio.Name, ratio.BaseUnit);
      // Qualitative scales have no unit string, so the unit part is null.
      return new TbUnit(tbScale.Name, null);
    }

    public static TbScalarData ToScalarData(this TbScalarData scData)
    {
      if (scData == null) return null;
      // TbData is returned as the same instance; a plain scalar is wrapped in a new TbScalarData
      // built from it.
      if (scData is TbData d) return d;
      return new TbScalarData(scData);
    }
    public static TbScalarData ToScalarData(this IScalarData scData)
    {
      if (scData == null) return null;
      // IData goes through ToData so that its min and max values and qualifiers are kept.
      if (scData is IData d) return d.ToData();
      return new TbScalarData(new TbUnit(scData.Unit.FamilyName, scData.Unit.Unit), scData.Value, scData.Qualifier.ToTbDataQualifier());
    }
    public static TbData ToData(this IData data)
    {
      if (data == null) return null;
      return new TbData(new TbUnit(data.Unit.FamilyName, data.Unit.Unit), data.Value, data.Qualifier.ToTbDataQualifier(), data.MinValue, data.MinQualifier.ToTbDataQualifier(),
        data.MaxValue, data.MaxQualifier.ToTbDataQualifier());
    }
  }
}
