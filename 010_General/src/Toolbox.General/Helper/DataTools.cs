/*
 * Converts between the docking API's transfer types (TbScale, TbUnit, TbScalarData, TbData,
 * TbMetadata, TbDesignationRelevancy) and the toolbox's unit-of-measure and data types, in both
 * directions. Inbound conversions resolve families and units through a caller-supplied
 * IFamilyGroup, so that group must know the family names and identities carried by the Tb objects.
 * Outbound conversions copy family name and unit strings into new Tb objects. Scales pass through
 * ScaleDeclaration, chosen by concrete subtype. Data conversions test for the richer TbData or
 * IData first, so that min and max bounds are kept when a value arrives typed as a plain scalar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Relevancy;
using Toolbox.Docking.Api.Units;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using Toolbox.General.Relevancy;

namespace Toolbox.General.Helper;

public static class DataTools
{
    public static IQualitativeFamily ToQualitativeFamily(this TbQualitativeScale scale, IFamilyGroup familyGroup) =>
        familyGroup.FamilyByGuid(scale.Identity) as IQualitativeFamily;

    /// <summary>
    /// A ratio scale asks the family found by Identity for its base unit. Any other scale is looked
    /// up by scale name and the unit that ToTbUnit derives. Any exception, including one from a
    /// family that was not found, falls back to that same name lookup.
    /// </summary>
    public static IUnitInfo ToInfo(this TbScale tbScale, IFamilyGroup familyGroup)
    {
        try
        {
            var family = familyGroup.FamilyByGuid(tbScale.Identity);
            if (tbScale is TbRatioScale ratioScale)
            {
                family.Unit(ratioScale.BaseUnit, out var info);
                return info;
            }

            return familyGroup.Unit(tbScale.Name, tbScale.ToTbUnit().Unit);
        }
        catch
        {
            return familyGroup.Unit(tbScale.Name, tbScale.ToTbUnit().Unit);
        }
    }

    /// <summary>
    /// A null unit yields null without consulting the family group.
    /// </summary>
    public static IUnitInfo ToInfo(this TbUnit unit, IFamilyGroup familyGroup)
    {
        if (unit is null) return null;
        return familyGroup.Unit(unit.FamilyName, unit.Unit);
    }

    /// <summary>
    /// Returns null for a null scale. Nominal and ordinal scales share the qualitative fields set
    /// after the inner switch. Their labels go into a new list, so later changes to that list do
    /// not reach the source scale. Any other subtype throws ArgumentException.
    /// </summary>
    public static ScaleDeclaration ToScaleDeclaration(this TbScale tbScale)
    {
        if (tbScale is null) return default;
        switch (tbScale)
        {
            case TbRatioScale ratioScale:
                return new RatioScaleDeclaration
                {
                    FamilyGroup = ratioScale.FamilyGroup,
                    Identity = ratioScale.Identity,
                    Name = ratioScale.Name,
                    BaseUnit = ratioScale.BaseUnit
                };
            case TbQualitativeScale qualitativeScale:
                QualitativeScaleDeclaration qsd;
                switch (qualitativeScale)
                {
                    case TbNominalScale:
                        qsd = new NominalScaleDeclaration();
                        break;
                    case TbOrdinalScale:
                        qsd = new OrdinalScaleDeclaration();
                        break;
                    default:
                        throw new ArgumentException("Unknown quantitative scale: " + tbScale);
                }

                qsd.FamilyGroup = tbScale.FamilyGroup;
                qsd.Identity = tbScale.Identity;
                qsd.Name = tbScale.Name;
                qsd.Labels = new List<string>(qualitativeScale.Labels);
                return qsd;
            default:
                throw new ArgumentException("Unknown scale scale: " + tbScale);
        }
    }

    /// <summary>
    /// TbData is tested first because it is also a TbScalarData, and only ToToolboxData carries its
    /// min and max values and qualifiers.
    /// </summary>
    public static IScalarData ToToolboxScalar(this TbScalarData scalarData, IFamilyGroup familyGroup)
    {
        if (scalarData is null) return null;
        if (scalarData is TbData data)
        {
            return data.ToToolboxData(familyGroup);
        }
        var unit = familyGroup.Unit(scalarData.Unit.FamilyName, scalarData.Unit.Unit);
        return new ScalarData(scalarData.Value, scalarData.Qualifier.ToDataQualifier(), unit);
    }

    public static IData ToToolboxData(this TbData data, IFamilyGroup familyGroup)
    {
        if (data == null) return null;
        var unit = familyGroup.Unit(data.Unit.FamilyName, data.Unit.Unit);
        return new ToolboxData(data.Value, data.Qualifier.ToDataQualifier(), unit,
            data.MinValue, data.MinQualifier.ToDataQualifier(), data.MaxValue, data.MaxQualifier.ToDataQualifier());
    }

    /// <summary>
    /// The designation's rigid path is taken from the relevancy's metadata location. The item guid
    /// comes from the caller, not from the relevancy.
    /// </summary>
    public static DesignationRelevancy ToRelevancy(this TbDesignationRelevancy relevancy, IFamilyGroup familyGroup,
        Guid objGuid)
    {
        return new()
        {
            Designation = ToDesignation(relevancy.MetadataLocation, relevancy.Metadata, familyGroup),
            ItemGuid = objGuid,
            Relevancy = relevancy.Relevancy.FromTbRelevancy()
        };
    }

    /// <summary>
    ///     Convert TbMetadata to IDescription using provided IFamilyGroup.
    /// </summary>
    public static IDescription ToDescription(this TbMetadata metadata, IFamilyGroup familyGroup)
    {
        if (metadata is null) return null;
        // Either metadata dictionary may be null, and Description then receives a null sequence.
        // The Select calls are deferred, so the parsing and unit lookups run only when Description
        // enumerates them.
        var stringMetadata =
            metadata.StringMetadata?.Select(kv => DesignationHelper.ParseStringMetaData(kv.Key, kv.Value));

        var valueMetaData =
            metadata.ValueMetadata?.Select(kv => new MeasuredData(kv.Key, kv.Value.ToToolboxData(familyGroup)));
        return new Description(stringMetadata, valueMetaData);
    }

    /// <summary>
    ///     Build a Designation from a rigid path and TbMetadata using provided IFamilyGroup.
    /// </summary>
    public static Designation ToDesignation(IReadOnlyList<string> rigidPath, TbMetadata metadata,
        IFamilyGroup familyGroup)
    {
        // Missing metadata gives an empty Description rather than null, so every Designation has a
        // description.
        IDescription metaData = metadata is null ? new Description() : metadata.ToDescription(familyGroup);
        return new(rigidPath, metaData);
    }

    public static TbUnit ToTbUnit(this IUnitInfo unitInfo)
    {
        if (unitInfo is not null) return new TbUnit(unitInfo.FamilyName, unitInfo.Unit);
        return null;
    }

    /// <summary>
    /// For a ratio family the info's own unit becomes the scale's base unit. Qualitative scales
    /// ignore it.
    /// </summary>
    public static TbScale ToScale(this IUnitInfo unitInfo)
    {
        return unitInfo.Family.GetDeclaration().ToScale(unitInfo.Unit);
    }

    public static TbScale ToScale(this IUnitFamily unitFamily)
    {
        return unitFamily.GetDeclaration().ToScale(unitFamily.BaseUnitString);
    }

    /// <summary>
    /// A null baseUnit falls back to the declaration's BaseUnit. Ordinal and nominal declarations
    /// must be matched before QualitativeScaleDeclaration, because both are assignable to it. A
    /// plain qualitative declaration, or any other declaration, throws.
    /// </summary>
    public static TbScale ToScale(this ScaleDeclaration tbScale, string baseUnit)
    {
        if (tbScale is null) return null;
        switch (tbScale)
        {
            case RatioScaleDeclaration ratioScaleDeclaration:
                return new TbRatioScale(ratioScaleDeclaration.Name, ratioScaleDeclaration.FamilyGroup,
                    ratioScaleDeclaration.Identity, baseUnit ?? ratioScaleDeclaration.BaseUnit);
            case OrdinalScaleDeclaration ordinalScaleDeclaration:
                return new TbOrdinalScale(ordinalScaleDeclaration.Name, ordinalScaleDeclaration.FamilyGroup,
                    ordinalScaleDeclaration.Identity, ordinalScaleDeclaration.Labels.ToList());
            case NominalScaleDeclaration nominalScaleDeclaration:
                return new TbNominalScale(nominalScaleDeclaration.Name, nominalScaleDeclaration.FamilyGroup,
                    nominalScaleDeclaration.Identity, nominalScaleDeclaration.Labels.ToList());
            case QualitativeScaleDeclaration:
                throw new ArgumentException("Unknown quantitative scale: " + tbScale);
            default:
                throw new ArgumentException("Unknown scale scale: " + tbScale);
        }
    }

    /// <summary>
    /// Only ratio scales carry a unit string, their base unit. Other scales yield a TbUnit built
    /// from the scale name alone.
    /// </summary>
    public static TbUnit ToTbUnit(this TbScale tbScale)
    {
        return tbScale switch
        {
            TbRatioScale ratioScale => new TbUnit(ratioScale.Name, ratioScale.BaseUnit),
            _ => new TbUnit(tbScale.Name)
        };
    }

    #region Data

    public static TbScalarData ToScalarData(this TbScalarData scData)
    {
        if (scData is null) return null;
        // A TbData is returned as the same instance. A plain scalar is passed to TbScalarData's
        // constructor to build a new object.
        if (scData is TbData data)
        {
            return data;
        }
        return new TbScalarData(scData);
    }

    public static TbScalarData ToScalarData(this IScalarData scData)
    {
       if(scData == null) 
            return null;
        // IData is checked first so that ToData keeps the bounds. Otherwise only unit, value and
        // qualifier are transferred.
        if(scData is IData data)
            return data.ToData();
        return new TbScalarData(new TbUnit(scData.Unit.FamilyName, scData.Unit.Unit), scData.Value, scData.Qualifier.ToTbDataQualifier());
    }

    public static TbData ToData(this IData data)
    {
        if (data == null) return null;
        // Each of the three qualifiers is converted on its own, with the value and the min and max
        // bounds passed through unchanged.
        return new TbData(new TbUnit(data.Unit.FamilyName, data.Unit.Unit), data.Value, data.Qualifier.ToTbDataQualifier(), 
            data.MinValue, data.MinQualifier.ToTbDataQualifier(), data.MaxValue, data.MaxQualifier.ToTbDataQualifier());
    }

    #endregion
}
