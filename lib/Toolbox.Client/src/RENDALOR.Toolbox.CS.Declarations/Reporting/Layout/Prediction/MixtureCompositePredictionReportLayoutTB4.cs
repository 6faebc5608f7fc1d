using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction
{
    /// <summary>
    /// Layout of the report of a mixture prediction: one report layout for each prediction it is made of,
    /// the default one first.
    /// </summary>
    public class MixtureCompositePredictionReportLayoutTB4 : WizardLayout
    {
        private readonly List<SingleWizardLayout> _singleLayouts = new List<SingleWizardLayout>();

        public MixtureCompositePredictionReportLayoutTB4(SingleReportLayout defaultLayout)
        {
            Default = defaultLayout;
            _singleLayouts.Add(defaultLayout);
        }

        public SingleWizardLayout Default { get; }

        public override List<SingleWizardLayout> SingleLayouts => _singleLayouts;

        public IEnumerable<SingleReportLayout> SingleReports => _singleLayouts.OfType<SingleReportLayout>();

        public bool CanAppendJustification => (Default as SingleReportLayout)?.CanAppendJustification == true;
    }
}
