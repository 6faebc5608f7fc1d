using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The options of the toolbox objects, as the session keeps them: the user picks an option and gives its new value.
    /// </summary>
    [Export(typeof(IExecuteOptionsService))]
    public class ExecuteOptionsService : IExecuteOptionsService
    {
        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// The options are the session's, the same in every state of the user interface.
        /// </summary>
        public async void SetOptions(ToolboxUiState state, IToolboxObjectInfo toolboxObject)
        {
            // When the object is not a ToolboxObjectInfo the caption reads "Options of ".
            var caption = $"Options of {(toolboxObject as ToolboxObjectInfo)?.Caption}";
            var current = await ClientService.Client.GetToolboxObjectOptionsAsync(toolboxObject);
            if (!current.Success)
            {
                DialogService.ShowMessage(current.ErrorMessage, caption);
                return;
            }

            // The lines keep the options' order, and distinct keys make each line distinct. That
            // lets IndexOf map the chosen line back to its key.
            var lines = current.Options.Select(o => $"{o.Key}: {o.Value}").ToList<object>();
            object chosen = lines.FirstOrDefault();
            if (!DialogService.SelectOne(caption, SingleSelectionType.List, lines, ref chosen) || chosen == null)
            {
                return;
            }

            var name = current.Options.Keys.ElementAt(lines.IndexOf(chosen));
            // The current value is the default. Cancelling leaves the option unchanged.
            if (!DialogService.RequestInput(caption, name, current.Options[name], out string value))
            {
                return;
            }

            // Only the changed option is sent.
            var set = await ClientService.Client.SetToolboxObjectOptionsAsync(toolboxObject, new Dictionary<string, string> { [name] = value });
            if (!set.Success)
            {
                DialogService.ShowMessage(set.ErrorMessage, caption);
            }
        }

        /// <summary>
        /// The options the object runs with, written "name=value" and separated by semicolons.
        /// </summary>
        public async Task<string> GetOptions(ToolboxUiState uiState, IToolboxObjectInfo toolboxObject)
        {
            if (!toolboxObject.HasOptions)
            {
                return null;
            }

            var result = await ClientService.Client.GetToolboxObjectOptionsAsync(toolboxObject);
            // For example "a=1; b=2". Null when the object has no options or the call fails.
            return result.Success ? string.Join("; ", result.Options.Select(o => $"{o.Key}={o.Value}")) : null;
        }
    }
}
