/*
 * Describes a stacked column chart whose category and auxiliary category label lists are public
 * fields. The GetCategories and GetAuxCategories overrides hand these lists back as they are.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Charts.EndpointVsEndpoint
{
    using System.Collections.Generic;

    using RENDALOR.Toolbox.CS.Declarations.Charts;

    // StackedColumnChartDescriptor
    //  - 1 ChartColumn per Endpoint AuxValue, each containing 1 Column per Endpoint -> CategoryId
    public class EE_Chart : StackedColumnChartDescriptor
    {
        public List<string> Categories;

        public List<string> AuxCategories;

        private readonly AbstractChartModel _model;

        public EE_Chart()
        {
            // Each chart creates and owns its own AbstractChartModel, exposed through Model.
            _model = new AbstractChartModel();
        }

        public override IList<string> GetCategories()
        {
            return Categories;
        }

        public override IList<string> GetAuxCategories()
        {
            return AuxCategories;
        }

        public AbstractChartModel Model => _model;
    }
}
