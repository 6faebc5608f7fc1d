using System;
using System.Windows.Media;
using Toolbox.General.ChemicalList;
using Toolbox.General.Reporting;

namespace Toolbox.Desktop.Client.Services
{
    /// <summary>
    /// The program's content files (icons, images); the shell provides it.
    /// </summary>
    public interface IToolboxContentService
    {
        Uri GetInformationItemIconUri(InformationIcon iconType);

        /// <summary>
        /// The icon of a chemical list of the type.
        /// </summary>
        ImageSource GetListIcon(ChemListType type);
    }
}
