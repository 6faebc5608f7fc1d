using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RENDALOR.UI.WPF.Controls.MixtureEditor.Models
{
    /// <summary>
    /// The type of a substance defined in the mixture editor.
    /// </summary>
    public enum DefineSubstanceType
    {
        MonoConstituentSubstance,
        MultiConstituentSubstance,
        Articles,
        NaturalSubstanceComplexes,
        Whole
    }

    /// <summary>
    /// How a quantity of a component relates to its value.
    /// </summary>
    public enum ValueQualifier
    {
        Unknown,
        Equal,
        LessThan,
        GreaterThan,
        Between,
        GreaterEqualLess,
        LessGreaterEqual,
        GreaterEqualLessEqual
    }

    /// <summary>
    /// A substance and its identity, as the user defines it: its own identity and its components.
    /// </summary>
    public class Mixture
    {
        public long Cas { get; set; }

        public string Name { get; set; }

        public string Smiles { get; set; }

        public string InChi { get; set; }

        public string IupacName { get; set; }

        public List<string> Synonyms { get; set; } = new List<string>();

        public DefineSubstanceType SubstanceType { get; set; }

        public ObservableCollection<MixtureComponent> Constituents { get; } = new ObservableCollection<MixtureComponent>();

        public ObservableCollection<MixtureComponent> Additives { get; } = new ObservableCollection<MixtureComponent>();

        public ObservableCollection<MixtureComponent> Impurities { get; } = new ObservableCollection<MixtureComponent>();

        public ObservableCollection<MixtureComponent> Undefined { get; } = new ObservableCollection<MixtureComponent>();
    }

    /// <summary>
    /// A component of a <see cref="Mixture"/>: its identity and quantity (a range, from its minimum to its maximum, in
    /// <see cref="Unit"/>, and a typical value in <see cref="TypicalUnit"/>).
    /// </summary>
    public class MixtureComponent
    {
        public long Cas { get; set; }

        public string Name { get; set; }

        public string Smiles { get; set; }

        public string InChi { get; set; }

        public string IupacName { get; set; }

        public List<string> Synonyms { get; set; } = new List<string>();

        public DefineSubstanceType SubstanceType { get; set; }

        public double? MinValue { get; set; }

        public ValueQualifier MinValueQualifier { get; set; }

        public double? MaxValue { get; set; }

        public ValueQualifier MaxValueQualifier { get; set; }

        public double? TypicalValue { get; set; }

        public ValueQualifier TypicalValueQualifier { get; set; }

        public string TypicalUnit { get; set; }

        /// <summary>Gets or sets the unit of the range.</summary>
        public string Unit { get; set; }
    }
}
