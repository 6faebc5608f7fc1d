/*
 * Converts a mixture-editor model into an InputSubstance that carries a Composition. Create builds
 * the top-level substance and its names, then passes each entry of four component lists through
 * CreateComponent into the matching composition bucket. CreateComponent maps one component's
 * identifiers, substance type and min/max/typical values, using ToDataQualifier and
 * ToSubstanceType to translate the enums. Text fields go through EmptyIfNull, so null strings
 * reach the substance as empty strings.
 */
using System;
using System.Linq;
using RENDALOR.UI.WPF.Controls.MixtureEditor.Models;


using Toolbox.General.Data;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;

namespace Toolbox.Modules.Input
{
    public static class InputSubstanceHelper
    {

        private static string EmptyIfNull(string a)
            => a ?? string.Empty;




        /// <summary>
        /// Between and GreaterEqualLessEqual both become ClosedRange; any unlisted value throws
        /// NotSupportedException, which escapes through CreateComponent and Create.
        /// </summary>
        private static DataQualifier ToDataQualifier(ValueQualifier a)
            => a switch
            {
                ValueQualifier.Unknown
                    => DataQualifier.None,

                ValueQualifier.Equal
                    => DataQualifier.Equal,

                ValueQualifier.LessThan
                    => DataQualifier.Lower,

                ValueQualifier.GreaterThan
                    => DataQualifier.Greater,

                ValueQualifier.Between
                    => DataQualifier.ClosedRange,

                ValueQualifier.GreaterEqualLess
                    => DataQualifier.GreaterOrEqual,

                ValueQualifier.LessGreaterEqual
                    => DataQualifier.LessOrEqual,

                ValueQualifier.GreaterEqualLessEqual
                    => DataQualifier.ClosedRange,

                _ => throw new NotSupportedException()
            };

        public static CompositionRecord<AbstractSubstance<string, string>, string> CreateComponent(MixtureComponent component)
        {
            // SMILES is trimmed before null is replaced, so a null SMILES becomes an empty string;
            // Cas is passed unchanged.
            var substance = new InputSubstance(component.Cas, EmptyIfNull(component.Name), EmptyIfNull(component.Smiles?.Trim()))
            {
                InChi = EmptyIfNull(component.InChi)
            };

            // A null or empty IUPAC name leaves substance.Names.IupacName untouched rather than
            // assigning an empty value.
            if (!string.IsNullOrEmpty(component.IupacName))
            {
                substance.Names.IupacName = EmptyIfNull(component.IupacName);
            }

            substance.Names.AddSynonims(component.Synonyms);

            substance.SubstanceType = ToSubstanceType(component.SubstanceType);

            double? min = component.MinValue;
            double? max = component.MaxValue;
            // When both bounds exist and are reversed they are swapped, e.g. min 5 and max 2
            // become min 2 and max 5; if either bound is missing, nothing changes.
            if (min.HasValue && max.HasValue && min.Value > max.Value)
            {
                (min, max) = (max.Value, min.Value);
            }

            // The double values are narrowed to float here, so some precision may be lost; null
            // values stay null.
            return new CompositionRecord<AbstractSubstance<string, string>, string>(
                substance,
                ToDataQualifier(component.MinValueQualifier),
                (float?)min,
                ToDataQualifier(component.MaxValueQualifier),
                (float?)max,
                ToDataQualifier(component.TypicalValueQualifier),
                (float?)component.TypicalValue,
                EmptyIfNull(component.TypicalUnit), EmptyIfNull(component.Unit));
        }

        public static InputSubstanceType ToSubstanceType(DefineSubstanceType type)
        {
            // Articles and Whole both map to Other; an unlisted value throws
            // NotImplementedException.
            return type switch
            {
                DefineSubstanceType.MonoConstituentSubstance => InputSubstanceType.MonoConstituent,
                DefineSubstanceType.MultiConstituentSubstance => InputSubstanceType.MultiConstituent,
                DefineSubstanceType.Articles => InputSubstanceType.Other,
                DefineSubstanceType.NaturalSubstanceComplexes => InputSubstanceType.Uvcb,
                DefineSubstanceType.Whole => InputSubstanceType.Other,
                _ => throw new System.NotImplementedException()
            };
        }

        private static string GetSmiles(Mixture a)
        {
            string value = a.Smiles?.Trim();
            // The check uses the untrimmed value, so a whitespace-only SMILES yields an empty
            // string and skips the constituent fallback.
            if (string.IsNullOrEmpty(a.Smiles))
            {
                var constituents = a.Constituents.Where(x => !string.IsNullOrEmpty(x.Smiles)).ToList();
                if (constituents.Any())
                {
                    // Joins the trimmed constituent SMILES with '.', the SMILES separator for
                    // disconnected parts; e.g. "CCO" and " O " give "CCO.O". With no usable
                    // constituents, the result stays null.
                    value = string.Join<string>(".", constituents.Select(x => x.Smiles?.Trim()));
                }
            }
            return value;
        }

        public static InputSubstance Create(Mixture mixture)
        {
            InputSubstance substance = new InputSubstance(mixture.Cas, EmptyIfNull(mixture.Name), EmptyIfNull(GetSmiles(mixture)))
            {
                InChi = EmptyIfNull(mixture.InChi),
                SubstanceType = ToSubstanceType(mixture.SubstanceType)
            };

            if (!string.IsNullOrEmpty(mixture.IupacName))
            {
                substance.Names.IupacName = EmptyIfNull(mixture.IupacName);
            }

            substance.Names.AddSynonims(mixture.Synonyms);

            // A new composition is assigned before any components are added.
            substance.Composition = new Composition<AbstractSubstance<string, string>, string>();

            // Lists are added in this order: additives, constituents, impurities, then undefined.
            // Only constituents also supply the fallback SMILES above.
            foreach (var constituent in mixture.Additives)
            {
                substance.Composition.AddAdditive(CreateComponent(constituent));
            }

            foreach (var constituent in mixture.Constituents)
            {
                substance.Composition.AddConstituent(CreateComponent(constituent));
            }

            foreach (var constituent in mixture.Impurities)
            {
                substance.Composition.AddImpurity(CreateComponent(constituent));
            }

            foreach (var constituent in mixture.Undefined)
            {
                substance.Composition.AddUndefined(CreateComponent(constituent));
            }

            return substance;
        }
    }
}
