/*
 * Gathers the services that report wizards use into one object. The client goes to the
 * WizardImports base, and each other service is stored in a get-only property that is set once in
 * the constructor. Wizard items reach this object through
 * IClientWizardServices.GetClientMefImports; the relevancy check boxes, for example, read its
 * Client.
 */
using RENDALOR.Toolbox.CS.Wizard;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.Desktop.Client.Services;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.EndpointSelection;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;

namespace Toolbox.UI.WPF.Controls.Wizard
{
    /// <summary>
    /// The services of the program that the report wizards and their items work with.
    /// </summary>
    public class ClientWizardImports : WizardImports
    {
        /// <summary>
        /// None of the nine arguments is checked for null, so a null service shows up only when
        /// code uses that property.
        /// </summary>
        public ClientWizardImports(IToolboxClient client, IDialogService dialogService, IFactoryEndpointSelection endpointSelectionFactory,
            IToolboxPolicyService policyService, IProfilingController profilingController, ICurrentUIStateService uiStateService,
            IInformationItemEditService informationItemEditService, IToolboxContentService contentService, IReportService reportService)
            : base(client)
        {
            DialogService = dialogService;
            EndpointSelectionFactory = endpointSelectionFactory;
            PolicyService = policyService;
            ProfilingController = profilingController;
            UiStateService = uiStateService;
            InformationItemEditService = informationItemEditService;
            ContentService = contentService;
            ReportService = reportService;
        }

        public IDialogService DialogService { get; }

        public IFactoryEndpointSelection EndpointSelectionFactory { get; }

        public IToolboxPolicyService PolicyService { get; }

        public IProfilingController ProfilingController { get; }

        public ICurrentUIStateService UiStateService { get; }

        public IInformationItemEditService InformationItemEditService { get; }

        public IToolboxContentService ContentService { get; }

        public IReportService ReportService { get; }
    }
}
