using System;
using System.ComponentModel.Composition;
using System.Windows.Media;
using Toolbox.Desktop.Client.Services;
using Toolbox.General.ChemicalList;
using Toolbox.General.Reporting;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The program's artwork for lists and information items. The program ships no artwork, so there is no icon to give:
    /// the views show the captions alone.
    /// </summary>
    [Export(typeof(IToolboxContentService))]
    public class ContentService : IToolboxContentService
    {
        public Uri GetInformationItemIconUri(InformationIcon iconType) => null;

        public ImageSource GetListIcon(ChemListType type) => null;
    }
}
