/*
 * Builds a report wizard around one report layout and lets that layout be replaced while the
 * wizard is open. The current result, held in _result, carries the layout and user data.
 * AddReportItems and Reinitialize both turn that layout into wizard items through one shared
 * builder: a dynamic layout item comes first, then one item per layout section. Reinitialize
 * replaces the result, clears and rebuilds the items, then raises Reinitialized.
 */
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.UI.WPF.Wizard.CustomEventArgs;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Windows;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.Objects.Qsars;
using Toolbox.Modules.Report.Wizard.Items;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;
using Toolbox.UI.WPF.Controls.Wizard;

namespace Toolbox.Modules.Report.Wizard.Wizards.Abstraction
{
    public abstract class SingleDynamicLayoutReportWizard : SingleMefReportWizard, IDynamicLayoutWizard, IWizard
    {
        #region Constructor

        /// <summary>
        /// Kept so every rebuild of the items can pass it on to the dynamic layout item.
        /// </summary>
        protected Toolbox.Client.Declarations.Report.ReportLayoutPredictionID _predictionId;

        protected SingleDynamicLayoutReportWizard(Window ownerWindow,
            RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.SingleReportLayout reportLayout,
            Client.Declarations.Report.ReportLayoutPredictionID predictionId, UserData userData,
            ClientWizardImports clientImports,
            OnWizardFinishAction onFinishAction) :
            base(ownerWindow, reportLayout, userData, clientImports, true, onFinishAction)
        {
            _predictionId = predictionId;
        }

        #endregion

        #region Public properties

        public bool CanChangeTheLayout => _result.ReportLayout.CanAppendJustification;
        #endregion

        #region Implementation of IDynamicLayoutWizard

        public WizardLayout CurrentLayout => _result.ReportLayout;

        /// <summary>
        /// A new one-entry dictionary is built on each read, keyed by the current layout's
        /// ObjectId.
        /// </summary>
        public Dictionary<int, UserData> CurrentUserData =>
            new Dictionary<int, UserData>
            { { _result.ReportLayout.ObjectId, _result.UserData } };

        public void Reinitialize(WizardLayout reportLayout, UserData userData)
        {
            // The new result is set before the items are rebuilt, because the builder reads
            // _result.UserData.
            RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.SingleReportLayout? newReportLayout = reportLayout as RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.SingleReportLayout;

            //reangenge all the sections and pass the result to  function that adds everything to the wizard
            _result = new SingleReportWizardResult(newReportLayout, userData);
            // Cleared first because the builder only appends, so the old items would otherwise
            // stay alongside the new ones.
            this.Items.Clear();
            AppendNewItemsAndItem(newReportLayout);

            //fires the event that re-setup wizard items
            ReinitializedEvent?.Invoke(this, new ReinitializeWizardEventArgs(null));
        }

        /// <summary>
        /// Starts with an empty handler, so the event has a handler even when nobody has
        /// subscribed.
        /// </summary>
        private new EventHandler<ReinitializeWizardEventArgs> ReinitializedEvent = delegate { };
        #endregion

        #region IWizard leftover implementation

        public event EventHandler<ReinitializeWizardEventArgs> Reinitialized
        {
            add { ReinitializedEvent += value; }
            remove { ReinitializedEvent -= value; }
        }

        #endregion

        #region Methods for adding Selection items to _result

        public override void AddReportItems()
        {
            AppendNewItemsAndItem(_result.ReportLayout);
        }


        /// <summary>
        /// Item order follows the layout: the dynamic layout item, then the sections in their
        /// listed order.
        /// </summary>
        private void AppendNewItemsAndItem(RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.SingleReportLayout reportLayout)
        {
            List<IWizardItem> wizardItems = new List<IWizardItem>();

            wizardItems.Add(new ReportDynamicLayoutWizardItem(reportLayout, _result.UserData, this, _predictionId, this,
                this.ClientImports.Client, this.ClientImports.DialogService));

            //we need to append a data for analogues item if there is any
            foreach (RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections.WizardLayoutBaseSection wsBase in reportLayout.Sections)
            {
                // Sections of this type get an analogue-data item; every other section gets a
                // generic section item.
                if (wsBase.Type == "DataMatrix.ChemicalsData")
                {
                    wizardItems.Add(new DataForAnaloguesWizardItem(wsBase, this));
                }
                else
                {
                    wizardItems.Add(new ReportSectionWizardItem(wsBase, this));
                }
            }
            this.Items.AddRange(wizardItems);
        }

        #endregion
    }
}
