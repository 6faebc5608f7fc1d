using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.AOP;
using RENDALOR.UI.WPF.Controls;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The adverse outcome pathway the user works with: activated for a row that a pathway of the session leads to, with
    /// a target chemical and the results used as its evidence.
    /// </summary>
    [Export(typeof(IToolboxAOPService))]
    public class ToolboxAOPService : IToolboxAOPService
    {
        /// <summary>
        /// The texts of the results used for the active pathway. They are cleared on each
        /// activation.
        /// </summary>
        private readonly List<string> evidence = new List<string>();

        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public IToolboxNotificationService NotificationService { get; set; }

        public AOPInfo ActiveAOP { get; private set; }

        public IChemical Target { get; private set; }

        public bool HasActiveAOP => ActiveAOP != null;

        public bool ProducerHasAOP(IResultProducer producer)
        {
            return ClientService.Client.GetEndpointAOPs(producer).Count > 0;
        }

        /// <summary>
        /// Activates the pathway leading to the row (the user chooses when several do), for the target chemical.
        /// </summary>
        public void Activate(IResultProducer producer, IChemical targetChemical)
        {
            var aops = ClientService.Client.GetEndpointAOPs(producer);
            // The first pathway is the default, and the user is asked only when there are several.
            // With none, chosen stays null and nothing changes.
            object chosen = aops.FirstOrDefault();
            if (aops.Count > 1 && !DialogService.SelectOne("Adverse outcome pathway", SingleSelectionType.List, aops, ref chosen))
            {
                return;
            }

            if (chosen == null)
            {
                return;
            }

            // A new activation replaces the pathway and target and starts the evidence afresh.
            ActiveAOP = (AOPInfo)chosen;
            Target = targetChemical;
            this.evidence.Clear();
            Notify($"Adverse outcome pathway \"{ActiveAOP.Name}\" active" + (Target == null ? "." : $" for {Name(Target)}."));
        }

        public void SetTarget(IChemical chemical)
        {
            Target = chemical;
            // Setting a target also works with no active pathway; the name in quotes is then
            // empty.
            Notify($"Target of \"{ActiveAOP?.Name}\": {Name(chemical)}.");
        }

        /// <summary>
        /// Keeps the result as evidence of the active pathway.
        /// </summary>
        public void UseResult(ToolboxResult result, IChemical chemical, IResultProducer producer)
        {
            var text = ClientService.Client.GetResultFormatter().Format(new[] { result }, chemical.RSmiles);
            this.evidence.Add($"{Name(chemical)}, {producer.Caption}: {text}");
            // The count includes the result just added.
            Notify($"Used for \"{ActiveAOP?.Name}\" ({this.evidence.Count} results): {this.evidence.Last()}");
        }

        /// <summary>
        /// The first name, or the CAS number when there is no name.
        /// </summary>
        private static string Name(IChemical chemical) => chemical.Names.FirstOrDefault() ?? chemical.Cas.ToString();

        private void Notify(string message) => NotificationService.Notify(new Notification(message, NotificationType.Info));
    }
}
