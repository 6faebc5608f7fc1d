/*
 * Shows a toolbox object in a message dialog, with its caption as both the title and the message,
 * followed by label/value details. "Kind" always comes first. Description, chemical and row are
 * added only when present, so a null state adds none of them. The work completes synchronously.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Shows a toolbox object of the session (a prediction domain, a profiler, ...): its kind, its description, and the
    /// chemical and row it is shown for.
    /// </summary>
    [Export(typeof(IObjectViewService))]
    public class ObjectViewService : IObjectViewService
    {
        [Import]
        public IDialogService DialogService { get; set; }

        public Task DisplayObject(IToolboxObjectInfo toolboxObject, ToolboxUiState state)
        {
            // The kind is the runtime type's name with "ToolboxObjectInfo" removed, so a type
            // named ProfilerToolboxObjectInfo shows as "Profiler".
            var details = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Kind", toolboxObject.GetType().Name.Replace("ToolboxObjectInfo", string.Empty))
            };
            if (!string.IsNullOrEmpty(toolboxObject.ObjectAbout?.Description))
            {
                details.Add(new KeyValuePair<string, string>("Description", toolboxObject.ObjectAbout.Description));
            }

            if (state?.Chemical != null)
            {
                // The chemical's first name is used, or its RSmiles when it has no names.
                details.Add(new KeyValuePair<string, string>("Chemical", state.Chemical.Names.FirstOrDefault() ?? state.Chemical.RSmiles));
            }

            if (state?.ResultProducer != null)
            {
                // The row path is joined with " / ", as in "A / B / C".
                details.Add(new KeyValuePair<string, string>("Row", string.Join(" / ", state.ResultProducer.FullPath)));
            }

            // Objects that are not ToolboxObjectInfo fall back to ToString for the caption.
            var caption = (toolboxObject as ToolboxObjectInfo)?.Caption ?? toolboxObject.ToString();
            DialogService.ShowMessage(caption, caption, details);
            return Task.CompletedTask;
        }
    }
}
