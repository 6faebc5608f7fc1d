using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.SmoothConvert;

namespace RENDALOR.UI.WPF.Controls.UoM.SelectConvertUnit
{
    /// <summary>
    /// Lets the user choose the unit values are converted to, among the units of the family of the unit they are in.
    /// </summary>
    public class SelectConvertUnitWindow : Window
    {
        private readonly ComboBox _units = new ComboBox { Margin = new Thickness(5), MinWidth = 200 };

        public SelectConvertUnitWindow(IUnitInfo fromUnit, IUnitInfo selectedUnit)
        {
            FromUnit = fromUnit;
            var family = fromUnit?.Family;
            var units = family is IQualitativeFamily qualitative ? qualitative.Units.ToList()
                : family is IRatioFamily ratio ? ratio.Units.ToList()
                : new[] { fromUnit, selectedUnit }.Where(u => u != null).Distinct().ToList();
            _units.ItemsSource = units;
            _units.DisplayMemberPath = nameof(IUnitInfo.Unit);
            _units.SelectedItem = selectedUnit ?? fromUnit;

            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(5) };
            ok.Click += (s, e) =>
            {
                SelectedToUnit = _units.SelectedItem as IUnitInfo;
                FromConvertTo = SelectedToUnit == null ? null : new FromConvertTo(FromUnit, SelectedToUnit);
                DialogResult = SelectedToUnit != null;
            };
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(5) };
            Content = new StackPanel { Children = { _units, new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { ok, cancel } } } };
            SizeToContent = SizeToContent.WidthAndHeight;
            Title = fromUnit?.FamilyName;
        }

        public IUnitInfo FromUnit { get; }

        /// <summary>
        /// Gets the unit chosen, or null.
        /// </summary>
        public IUnitInfo SelectedToUnit { get; private set; }

        /// <summary>
        /// Gets or sets the conversion from the unit of the values to the unit chosen.
        /// </summary>
        public FromConvertTo FromConvertTo { get; set; }
    }

    /// <summary>
    /// Lets the user choose the unit values are shown in, starting from their default unit.
    /// </summary>
    public class SelectDefaultUnitWindow : SelectConvertUnitWindow
    {
        public SelectDefaultUnitWindow(IUnitInfo defaultUnit, IUnitInfo selectedUnit)
            : base(defaultUnit, selectedUnit)
        {
        }
    }
}
