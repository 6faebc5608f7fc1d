/*
 * Translates between the SubstanceType enum and the docking API's ChemicalType, and supplies a
 * display term and a metabolism check for SubstanceType. The two conversion switches are inverses
 * over nine members, so converting one way and back returns the starting value. A value missing
 * from either switch throws ArgumentOutOfRangeException, while the string and metabolism methods
 * never throw and fall back to the enum name or to true.
 */
using System;
using Toolbox.Declarations;

namespace Toolbox.General.Chemical
{
    /// <summary>
    /// Extensions to convert <see cref="SubstanceType"/> enum values to and fro
    /// <see cref="Toolbox.Docking.Api.Chemical.ChemicalType"/>
    /// </summary>
    public static class SubstanceTypeHelper
    {
        /// <summary>
        /// Converts the <see cref="SubstanceType"/> to their equivalent values in <see cref="Toolbox.Docking.Api.Chemical.ChemicalType"/>.
        /// </summary>
        /// <param name="substType"></param>
        /// <returns>Their equivalent value in <see cref="Toolbox.Docking.Api.Chemical.ChemicalType"/></returns>
        public static Toolbox.Docking.Api.Chemical.ChemicalType ToChemicalType(this SubstanceType substType)
        {
            // Three pairs differ by name: Unknown maps to Unspecified, MetaboliteSet to
            // TransformationProducts and TautomericSet to Tautomers; the rest share their names. A
            // member added to SubstanceType must be added here and in FromChemicalType, or
            // conversion reaches the throwing default.
            switch (substType)
            {
                case SubstanceType.Unknown:
                    return Toolbox.Docking.Api.Chemical.ChemicalType.Unspecified;
                case SubstanceType.MonoConstituent:
                    return Toolbox.Docking.Api.Chemical.ChemicalType.Mono;
                case SubstanceType.MultiConstituent:
                    return Toolbox.Docking.Api.Chemical.ChemicalType.Multi;
                case SubstanceType.Polymer:
                    return Toolbox.Docking.Api.Chemical.ChemicalType.Polymer;
                case SubstanceType.Uvcb:
                    return Toolbox.Docking.Api.Chemical.ChemicalType.UVCB;
                case SubstanceType.MetaboliteSet:
                    return Toolbox.Docking.Api.Chemical.ChemicalType.TransformationProducts;
                case SubstanceType.TautomericSet:
                    return Toolbox.Docking.Api.Chemical.ChemicalType.Tautomers;
                case SubstanceType.Other:
                    return Toolbox.Docking.Api.Chemical.ChemicalType.Other;
                case SubstanceType.Microorganism:
                    return Toolbox.Docking.Api.Chemical.ChemicalType.Microorganism;
                // Reached for a SubstanceType with no listed case, such as an integer cast to the
                // enum; the exception carries the offending value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(substType), substType, null);
            }
        }

        /// <summary>
        /// Converts the <see cref="Toolbox.Docking.Api.Chemical.ChemicalType"/> to their equivalent values in <see cref="SubstanceType"/>.
        /// </summary>
        /// <param name="chemType"></param>
        /// <returns>Their equivalent value in <see cref="SubstanceType"/></returns>
        public static SubstanceType FromChemicalType(this Toolbox.Docking.Api.Chemical.ChemicalType chemType)
        {
            // Mirrors ToChemicalType case by case; for example ChemicalType.TransformationProducts
            // returns SubstanceType.MetaboliteSet, which ToChemicalType maps back to
            // TransformationProducts.
            switch (chemType)
            {
                case Toolbox.Docking.Api.Chemical.ChemicalType.Unspecified:
                    return SubstanceType.Unknown;
                case Toolbox.Docking.Api.Chemical.ChemicalType.Mono:
                    return SubstanceType.MonoConstituent;
                case Toolbox.Docking.Api.Chemical.ChemicalType.Multi:
                    return SubstanceType.MultiConstituent;
                case Toolbox.Docking.Api.Chemical.ChemicalType.Polymer:
                    return SubstanceType.Polymer;
                case Toolbox.Docking.Api.Chemical.ChemicalType.UVCB:
                    return SubstanceType.Uvcb;
                case  Toolbox.Docking.Api.Chemical.ChemicalType.TransformationProducts:
                    return SubstanceType.MetaboliteSet;
                case Toolbox.Docking.Api.Chemical.ChemicalType.Tautomers:
                    return SubstanceType.TautomericSet;
                case Toolbox.Docking.Api.Chemical.ChemicalType.Other:
                    return SubstanceType.Other;
                case Toolbox.Docking.Api.Chemical.ChemicalType.Microorganism:
                    return SubstanceType.Microorganism;
                default:
                    throw new ArgumentOutOfRangeException(nameof(chemType), chemType, null);
            }
        }

        /// <summary>
        /// Gets the string representation, i.e. the vocabulary term, for a specific type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string SubstanceTypeToString(this SubstanceType type)
        {
            // The terms follow the ChemicalType wording rather than the SubstanceType member
            // names, so MetaboliteSet gives "Transformation products" and Unknown gives
            // "Unspecified".
            switch (type)
            {
                case SubstanceType.Unknown:
                    return "Unspecified";
                case SubstanceType.MonoConstituent:
                    return "Mono constituent";
                case SubstanceType.MultiConstituent:
                    return "Multi constituent";
                case SubstanceType.Polymer:
                    return "Polymer";
                case SubstanceType.Uvcb:
                    return "UVCB";
                case SubstanceType.MetaboliteSet:
                    return "Transformation products";
                case SubstanceType.TautomericSet:
                    return "Tautomers";
                case SubstanceType.Other:
                    return "Other";
                case SubstanceType.Microorganism:
                    return "Microorganism or toxin produced by a microorganism";
                // Unlike the conversions, an unlisted value does not throw but yields its enum
                // name, or its number for a value outside the enum.
                default:
                    return type.ToString();
            }
        }

        /// <summary>
        /// Returns whether the specified substance type can be meta-predicted.
        /// </summary>
        /// <param name="sType"></param>
        /// <returns></returns>
        public static bool CanApplyMetabolism(this SubstanceType sType)
        {
            // Only Polymer and Uvcb are excluded; every other value, including Unknown,
            // MultiConstituent and values outside the enum, returns true.
            return sType != SubstanceType.Polymer && sType != SubstanceType.Uvcb;
        }
    }
}
