using System.Windows.Media;

namespace RENDALOR.UI.WPF.Controls.Common
{
    /// <summary>
    /// A text offered for editing (a recent search), with the colour it is shown in (null: the default).
    /// </summary>
    public class EditableString
    {
        public EditableString(string value, Brush foreground)
        {
            Value = value;
            Foreground = foreground;
        }

        public string Value { get; set; }

        public Brush Foreground { get; }

        public override string ToString() => Value;
    }

    /// <summary>
    /// The identities of a chemical that a chemical list view shows.
    /// </summary>
    public enum SubstanceIdType
    {
        Cas,
        Chemname,
        Smiles,
        QaPairCasSmilesAssoc,
        IuclidSubstanceType,
        IuclidSubstanceUid,
        KnownSources
    }

    /// <summary>
    /// How well the CAS number and the structure of a chemical agree, from worst to best.
    /// </summary>
    public enum RelationQuality
    {
        Unknown,
        Low,
        Moderate,
        High
    }
}
