/*
 * Wraps an info item producer as an entry of the two-tier selection list and supplies its icon,
 * which is fetched from the content service on first use and then cached.
 */
using System;
using Toolbox.Client.Declarations.Report;
using Toolbox.Desktop.Client.Services;
using Toolbox.Infrastructure.TTSC;
using Toolbox.Modules.Report.Wizard.Localization;

namespace Toolbox.Modules.Report.Wizard.Dialogs.Elements
{
    public partial class TwoTierInfoItemProducerWrapper : TwoTierSelectionExtendedItem
    {
        private readonly Desktop.Client.Services.IToolboxContentService _contentService;

        public readonly Toolbox.Client.Declarations.Report.IToolboxInfoItemProducer InfoItemProducer;

        /// <summary>
        /// Builds a new wrapper on the same producer and content service, carrying over only the
        /// selected sub-source.
        /// </summary>
        public override object Clone()
        {
            return new TwoTierInfoItemProducerWrapper(this.InfoItemProducer, _contentService) {SelectedSubSource = this.SelectedSubSource};
        }

        private Uri _iconUri;
        /// <summary>
        /// URI of the information item's icon file.
        /// </summary>
        public Uri IconUri
        {
            get
            {
                // A null result from the service is not cached, so the next read asks the service
                // again.
                if (_iconUri == null)
                {
                    _iconUri = _contentService.GetInformationItemIconUri(this.InfoItemProducer.IconType);
                }
                return _iconUri;
            }
        }
    }
}
