using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Shows what the session says about a toolbox object: its description, donator, authors, disclaimer, address and further facts.
    /// </summary>
    [Export(typeof(IAboutVisualizer))]
    public class AboutVisualizer : IAboutVisualizer
    {
        [Import]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// False when the session says nothing about the object.
        /// </summary>
        public bool ShowAbout(IToolboxObjectInfo objectInfo)
        {
            var about = objectInfo?.ObjectAbout;
            if (about == null)
            {
                return false;
            }

            var details = new[] { ("Donator", about.Donator), ("Authors", about.Authors), ("Disclaimer", about.Disclaimer), ("Address", about.Url) }
                .Concat((about.AdditionalInfo ?? new List<AboutTextPair>()).Select(pair => (pair.Label, pair.Value)))
                .Where(detail => !string.IsNullOrWhiteSpace(detail.Item2))
                .Select(detail => new KeyValuePair<string, string>(detail.Item1, detail.Item2));
            DialogService.ShowMessage(about.Description, about.Name, details);
            return true;
        }
    }
}
