/*
 * Holds the composition-supplied services and private state of a partial options view model that
 * implements INotifyPropertyChanged and IOptionNodeContainer. Fourteen public properties carry MEF
 * [Import] attributes, so MEF fills them when the object is composed; until then each one reads
 * null. None of these imports sets AllowDefault, so composition fails if no export, or more than
 * one, matches a property's type. The contract, session view model, forty-nine option nodes and
 * change handler are not imported and start out null.
 */
using Prism.Events;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Services;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
    {

        /// <summary>
        /// Backing field for the imported container. Holding it lets this object reach the same MEF
        /// catalog after its own composition. The explicit null only restates the default value.
        /// </summary>
        private CompositionContainer container = null;
        /// <summary>
        /// MEF container
        /// 
        /// </summary>
        [Import]
        public CompositionContainer Container
        {
            // Plain get and set with no PropertyChanged raised. Replacing an imported service
            // after binding does not notify the UI.
            get { return this.container; }
            set { this.container = value; }
        }
        private IGapFillingBinController binController = null;
        /// <summary>
        /// Same pattern as every import here: the setter is public, so the value can be assigned by
        /// hand as well as by MEF. The last assignment wins.
        /// </summary>
        [Import]
        public IGapFillingBinController BinController
        {
            get { return this.binController; }
            set { this.binController = value; }
        }

        /// <summary>
        /// Like the other imported fields, this reads null until composition has run. Code that may
        /// run before that point must check for null.
        /// </summary>
        private IEndpointController endpointController = null;
        /// <summary>
        /// centralized get-set implementation of <see cref="EndpointController"/>
        /// </summary>
        [Import]
        public IEndpointController EndpointController
        {
            get { return this.endpointController; }
            set { this.endpointController = value; }
        }
        private IToolboxPolicyService policyService = null;
        [Import]
        public IToolboxPolicyService PolicyService
        {
            get { return this.policyService; }
            set { this.policyService = value; }
        }
        private ICategoryDefinitionService categoryDefinitionService = null;
        [Import]
        public ICategoryDefinitionService CategoryDefinitionService
        {
            get { return this.categoryDefinitionService; }
            set { this.categoryDefinitionService = value; }
        }
        private ICurrentUIStateService currentUiStateService = null;
        [Import]
        public ICurrentUIStateService CurrentUiStateService
        {
            get { return this.currentUiStateService; }
            set { this.currentUiStateService = value; }
        }
        private IToolboxClientService clientService = null;
        /// <summary>
        /// communication with client <see cref="IToolboxClientService"/>
        /// 
        /// </summary>
        [Import]
        public IToolboxClientService ClientService
        {
            get { return this.clientService; }
            set { this.clientService = value; }
        }
        /// <summary>
        /// The dialog service is resolved by its interface type alone, with no contract name. Only
        /// one export of IDialogService may be visible to the container.
        /// </summary>
        private IDialogService dialogService = null;
        /// <summary>
        /// MVVM dialog loosely coupled model implementation
        /// 
        /// </summary>
        [Import]
        public IDialogService DialogService
        {
            get { return this.dialogService; }
            set { this.dialogService = value; }
        }
        private IToolboxExplainerService explainService = null;
        /// <summary>
        /// external explanations <see cref="IToolboxExplainerService"/>
        /// 
        /// </summary>
        [Import]
        public IToolboxExplainerService ExplainService
        {
            get { return this.explainService; }
            set { this.explainService = value; }
        }
        /// <summary>
        /// The progress panel is imported once and shared by all users of this instance. What it
        /// shows depends on whichever export the container supplies.
        /// </summary>
        private IProgressPanel progress = null;
        /// <summary>
        /// Progress implementation - communicates that a calculation/plot is in progress
        /// </summary>
        [Import]
        public IProgressPanel Progress
        {
            get { return this.progress; }
            set { this.progress = value; }
        }
        private IMainDataMatrix dataMatrix = null;
        /// <summary>
        /// data matrix implementation
        /// 
        /// </summary>
        [Import]
        public IMainDataMatrix DataMatrix
        {
            get { return this.dataMatrix; }
            set { this.dataMatrix = value; }
        }
        /// <summary>
        /// The Prism event aggregator comes from MEF too, so publishers and subscribers talk
        /// through one shared instance only if the container exports a single shared aggregator.
        /// </summary>
        private IEventAggregator eventAggregator = null;
        /// <summary>
        /// composite event aggregator
        /// 
        /// </summary>
        [Import]
        public IEventAggregator EventAggregator
        {
            get { return this.eventAggregator; }
            set { this.eventAggregator = value; }
        }
        private IExecuteOptionsService optionsService = null;
        /// <summary>
        /// execution service implementation
        /// 
        /// </summary>
        [Import]
        public IExecuteOptionsService OptionsService
        {
            get { return this.optionsService; }
            set { this.optionsService = value; }
        }
        private IDataUseService dataUseService = null;
        [Import]
        public IDataUseService DataUseService
        {
            get { return this.dataUseService; }
            set { this.dataUseService = value; }
        }
        /// <summary>
        /// Unlike the fields above, this has no [Import] attribute. MEF never sets it, so it stays
        /// null until code in this class assigns it.
        /// </summary>
        private IExternalFillingContract contract;

        /// <summary>
        /// Private wrapper over the field with no extra logic. Other classes cannot read or replace
        /// the contract.
        /// </summary>
        private IExternalFillingContract Contract
        {
            get { return this.contract; }
            set { this.contract = value; }
        }
        /// <summary>
        /// Not imported. It stays null until this class assigns it, so any use before then meets
        /// null.
        /// </summary>
        private GapFillingSessionControlViewModel sessionControlViewModel;

        /// <summary>
        /// First of forty-nine option node fields numbered 01 to 49. Each one is declared
        /// separately rather than kept in a collection. None is set here, so every node starts
        /// null.
        /// </summary>
        private OptionNode optionNode01;

        private OptionNode optionNode02;

        private OptionNode optionNode03;

        private OptionNode optionNode04;

        private OptionNode optionNode05;

        private OptionNode optionNode06;

        private OptionNode optionNode07;

        private OptionNode optionNode08;

        private OptionNode optionNode09;

        private OptionNode optionNode10;

        private OptionNode optionNode11;

        private OptionNode optionNode12;

        private OptionNode optionNode13;

        private OptionNode optionNode14;

        private OptionNode optionNode15;

        private OptionNode optionNode16;

        private OptionNode optionNode17;

        private OptionNode optionNode18;

        private OptionNode optionNode19;

        private OptionNode optionNode20;

        private OptionNode optionNode21;

        private OptionNode optionNode22;

        private OptionNode optionNode23;

        private OptionNode optionNode24;

        private OptionNode optionNode25;

        private OptionNode optionNode26;

        private OptionNode optionNode27;

        private OptionNode optionNode28;

        private OptionNode optionNode29;

        private OptionNode optionNode30;

        private OptionNode optionNode31;

        private OptionNode optionNode32;

        private OptionNode optionNode33;

        private OptionNode optionNode34;

        private OptionNode optionNode35;

        private OptionNode optionNode36;

        private OptionNode optionNode37;

        private OptionNode optionNode38;

        private OptionNode optionNode39;

        private OptionNode optionNode40;

        private OptionNode optionNode41;

        private OptionNode optionNode42;

        private OptionNode optionNode43;

        private OptionNode optionNode44;

        private OptionNode optionNode45;

        private OptionNode optionNode46;

        private OptionNode optionNode47;

        private OptionNode optionNode48;

        private OptionNode optionNode49;

        /// <summary>
        /// Holds the delegate for property-change notification. A null value means no handler is
        /// attached, so any invocation must test for null before calling it.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedHandler = null;
    }
}
