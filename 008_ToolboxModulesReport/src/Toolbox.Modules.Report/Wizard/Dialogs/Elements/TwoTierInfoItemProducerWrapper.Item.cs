using Toolbox.Client.Declarations.Report;
using Toolbox.Desktop.Client.Services;

namespace Toolbox.Modules.Report.Wizard.Dialogs.Elements
{
    public partial class TwoTierInfoItemProducerWrapper
    {
        /// <summary>
        /// The producer as an item of a two-tier selection: listed under its domain by its caption.
        /// </summary>
        public TwoTierInfoItemProducerWrapper(IToolboxInfoItemProducer infoItemProducer, IToolboxContentService contentService)
            : base(infoItemProducer.Domain, infoItemProducer.Caption, null, false)
        {
            // Both values are kept because Clone rebuilds the wrapper from this producer and
            // content service instead of copying its state.
            InfoItemProducer = infoItemProducer;
            _contentService = contentService;
        }
    }
}
