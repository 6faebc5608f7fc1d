/*
 * Shows a dialog that lists color legend groups, where each entry pairs a translated label, an RGB
 * color and a translated explanation. The constructor is private, so instances come only from two
 * static factories. SimpleLegend builds a three-group list and shows a skip checkbox. FullLegend
 * builds the same first two groups plus a data-matrix group split into nested sections, and hides
 * the checkbox. The group list is stored as the DataContext for binding, and callers read
 * ShouldSkipLegend after the dialog closes.
 */
#pragma warning disable CA2001, CS0618, CA1416
using RENDALOR.Localization;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using _prop = Toolbox.Modules.Input.Properties;

using c = System.Windows.Media.Color;
using m = System.Windows.Media.Colors;
using RENDALOR.UI.WPF.Tools.Dialogs;

namespace Toolbox.Modules.Input.Dialogs.ColorLeged
{
    /// <summary>
    /// Interaktionslogik für ToolboxColorLegendDialog.xaml
    /// </summary>
    public partial class ToolboxColorLegendDialog : OkCancelDialog
    {
        /// <summary>
        /// The visibility of the CbSkip checkbox is the only backing state. False sets it to Hidden
        /// rather than Collapsed, so the checkbox keeps its layout space.
        /// </summary>
        public bool CanSkipLegend
        {
            get
            {
                return CbSkip.Visibility == Visibility.Visible;
            }
            set
            {
                CbSkip.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Returns false whenever the checkbox is hidden, so the checked state only counts in the
        /// skippable (simple) legend.
        /// </summary>
        public bool ShouldSkipLegend
        {
            get
            {
                if (CanSkipLegend == false)
                    return false;

                return CbSkip.IsChecked.Value;
            }
        }

        /// <summary>
        /// Runs InitializeComponent first because the setters used by the factories' object
        /// initializers touch CbSkip, which exists only after it runs.
        /// </summary>
        private ToolboxColorLegendDialog()
        {
            InitializeComponent();
            RequestConfirmOnExit = false;
            ShowCancelButton = false;
        }

        /// <summary>
        /// Stored in DataContext rather than a field. The getter yields null if DataContext was set
        /// to anything that is not an IEnumerable&lt;ColorLegendGroup&gt;.
        /// </summary>
        public IEnumerable<ColorLegendGroup> Legend
        {
            get
            {
                return DataContext as IEnumerable<ColorLegendGroup>;
            }
            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Instantiates the simplified Legend
        /// </summary>
        /// <returns></returns>
        public static ToolboxColorLegendDialog SimpleLegend()
        {
            // The object initializer runs after the constructor, so CbSkip is already created when
            // CanSkipLegend is assigned.
            return new ToolboxColorLegendDialog()
            {
                Legend = SimpleColorLegend(),
                CanSkipLegend = true
            };
        }

        /// <summary>
        /// Instantiates the full Legend
        /// </summary>
        /// <returns></returns>
        public static ToolboxColorLegendDialog FullLegend()
        {
            // CanSkipLegend is false here, so ShouldSkipLegend always returns false for the full
            // legend.
            return new ToolboxColorLegendDialog()
            {
                Legend = FullColorLegend(),
                CanSkipLegend = false
            };
        }

        #region Graph Colors

        /// <summary>
        /// Contains the simplified color legend (Description of Color-Meanings in the Graph)
        /// </summary>
        /// <returns></returns>
        private static List<ColorLegendGroup> SimpleColorLegend()
        {
            // Builds three top-level groups in display order: databases with one item,
            // profilers/simulators with two, and the data matrix with two. Labels and explanations
            // are resource keys resolved through Translate at build time, so the text follows the
            // current language when the dialog is created.
            var retval = new List<ColorLegendGroup>();
            var grp1 = new ColorLegendGroup(_prop.Lang.ResourceManager.Translate("ColoringDatabases"));
            grp1.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("Database"), c.FromRgb(0x69, 0xAD, 0x47), _prop.Lang.ResourceManager.Translate("DbContainsExpData")));
            retval.Add(grp1);

            var grp2 = new ColorLegendGroup(_prop.Lang.ResourceManager.Translate("ColoringSchemesSimulators"));
            grp2.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("SuitableProfiler/Simulator"), c.FromRgb(0x70, 0xAD, 0x47), _prop.Lang.ResourceManager.Translate("SuitableProfiler/SimulatorExplain")));
            grp2.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("PlausibleProfiler/Simulator"), c.FromRgb(0xED, 0x7D, 0x31), _prop.Lang.ResourceManager.Translate("PlausibleProfiler/SimulatorExplain")));
            retval.Add(grp2);

            var grp3 = new ColorLegendGroup(_prop.Lang.ResourceManager.Translate("ColorsDataMatrix"));
            // These two data-matrix entries use the same keys and RGB values as the Sections group
            // of the full legend, so both views color target and supporting endpoints alike.
            grp3.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("TargetEndpoint"), c.FromRgb(0xf5, 0xf5, 0x47), _prop.Lang.ResourceManager.Translate("TargetEndpointExplain")));
            grp3.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("SupportingEndpoint"), c.FromRgb(0xe4, 0xe4, 0x80), _prop.Lang.ResourceManager.Translate("SupportingEndpointExplain")));
            retval.Add(grp3);

            return retval;
        }

        /// <summary>
        /// Contains the full color legend (Description of Color-Meanings in the Graph)
        /// </summary>
        /// <returns></returns>
        private static List<ColorLegendGroup> FullColorLegend()
        {
            // The first two groups are identical to the simple legend, and only the third group
            // differs.
            var retval = new List<ColorLegendGroup>();
            var grp1 = new ColorLegendGroup(_prop.Lang.ResourceManager.Translate("ColoringDatabases"));
            grp1.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("Database"), c.FromRgb(0x69, 0xAD, 0x47), _prop.Lang.ResourceManager.Translate("DbContainsExpData")));
            retval.Add(grp1);

            var grp2 = new ColorLegendGroup(_prop.Lang.ResourceManager.Translate("ColoringSchemesSimulators"));
            grp2.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("SuitableProfiler/Simulator"), c.FromRgb(0x70, 0xAD, 0x47), _prop.Lang.ResourceManager.Translate("SuitableProfiler/SimulatorExplain")));
            grp2.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("PlausibleProfiler/Simulator"), c.FromRgb(0xED, 0x7D, 0x31), _prop.Lang.ResourceManager.Translate("PlausibleProfiler/SimulatorExplain")));
            retval.Add(grp2);

            // grp3 holds no items of its own; it contains three nested groups flagged IsSection,
            // which are added in order: structure info, parameters, sections.
            var grp3 = new ColorLegendGroup(_prop.Lang.ResourceManager.Translate("ColorsDataMatrix"));

            var grp3A = new ColorLegendGroup(_prop.Lang.ResourceManager.Translate("StructureInfoSection")) { IsSection = true };
            grp3A.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("Multiconstituent"), c.FromRgb(0x00, 0xFF, 0x00), _prop.Lang.ResourceManager.Translate("Multiconstituent.Explain")));
            grp3A.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("Polymer"), c.FromRgb(0xF8, 0x83, 0x79), _prop.Lang.ResourceManager.Translate("Polymer.Explain")));
            // The label is the literal "UVCB" rather than a translation key, and the explanation
            // is the translated text followed by " UVCB".
            grp3A.Add(new ColorLegendItem("UVCB", c.FromRgb(0xA5, 0x2A, 0x2A), $"{_prop.Lang.ResourceManager.Translate("UVCB.Explain")} UVCB"));
            // Label and explanation use the same key here and on the next line, so both show the
            // same translated text. This entry uses a named Colors value instead of FromRgb.
            grp3A.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("OtherSubstanceType"), m.Purple, _prop.Lang.ResourceManager.Translate("OtherSubstanceType")));
            grp3A.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("UnknownSubstanceType"), c.FromRgb(0x7F, 0xFF, 0xD4), _prop.Lang.ResourceManager.Translate("UnknownSubstanceType")));
            grp3.Add(grp3A);

            var grp3B = new ColorLegendGroup(_prop.Lang.ResourceManager.Translate("ParametersSection")) { IsSection = true };
            // This item and the third one in this group share the "CalculationError" label but
            // have different RGB values and explanation keys (.Explain versus .Explain2), so the
            // legend shows that label twice.
            grp3B.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("CalculationError"), c.FromRgb(0xFF, 0x8C, 0x00), _prop.Lang.ResourceManager.Translate("CalculationError.Explain")));
            grp3B.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("CalculationTimeout"), c.FromRgb(0xE9, 0x76, 0x7A), _prop.Lang.ResourceManager.Translate("CalculationTimeout.Explain")));
            grp3B.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("CalculationError"), c.FromRgb(0xff, 0x00, 0x00), _prop.Lang.ResourceManager.Translate("CalculationError.Explain2")));
            grp3B.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("NoCalculatedValue"), c.FromRgb(0x5F, 0x9E, 0xA0), _prop.Lang.ResourceManager.Translate("NoCalculatedValue.Explain")));
            grp3.Add(grp3B);

            var grp3C = new ColorLegendGroup(_prop.Lang.ResourceManager.Translate("Sections")) { IsSection = true };
            grp3C.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("TargetEndpoint"), c.FromRgb(0xf5, 0xf5, 0x47), _prop.Lang.ResourceManager.Translate("TargetEndpointExplain")));
            grp3C.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("SupportingEndpoint"), c.FromRgb(0xe4, 0xe4, 0x80), _prop.Lang.ResourceManager.Translate("SupportingEndpointExplain")));
            grp3C.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("TestMaterial"), c.FromRgb(0xFF, 0xA5, 0x00), _prop.Lang.ResourceManager.Translate("TestMaterial.Explain")));
            // InvalidData uses the same RGB value as the second CalculationError entry in the
            // parameters section.
            grp3C.Add(new ColorLegendItem(_prop.Lang.ResourceManager.Translate("InvalidData"), c.FromRgb(0xFF, 0x00, 0x00), _prop.Lang.ResourceManager.Translate("InvalidData.Explain")));
            grp3.Add(grp3C);

            // grp3 is added only after all three sections are attached, so the final order matches
            // the simple legend: databases, simulators, data matrix.
            retval.Add(grp3);

            return retval;
        }

        #endregion
    }
}
