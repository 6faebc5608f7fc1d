using System.Windows;
using System.Windows.Controls;

namespace RENDALOR.Controls.Depict
{
    /// <summary>
    /// Shows a chemical structure given by its SMILES (as its text: the structure drawing is not part of this library).
    /// </summary>
    public class MoleculeView : ContentControl
    {
        public static readonly DependencyProperty SmilesProperty = DependencyProperty.Register(
            nameof(Smiles), typeof(string), typeof(MoleculeView), new PropertyMetadata(null, (d, e) => ((MoleculeView)d).Content = e.NewValue));

        public string Smiles
        {
            get => (string)GetValue(SmilesProperty);
            set => SetValue(SmilesProperty, value);
        }
    }
}
