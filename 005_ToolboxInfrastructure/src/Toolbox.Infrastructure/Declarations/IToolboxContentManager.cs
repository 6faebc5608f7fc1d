/*
 * Supplies visuals: an icon for a chemical list type, an icon URI for an information item type,
 * and an icon looked up by image name.
 */
using System;
using System.Windows.Controls;

using Toolbox.General;
using Toolbox.Infrastructure.Declarations;
using Prism.Commands;
using Toolbox.General.Reporting;
using Toolbox.General.ChemicalList;

namespace Toolbox.Infrastructure.Declarations
{
    public interface IToolboxContentManager
    {
        object GetListIcon(ChemListType listType);
        Uri GetInformationItemIconUri(InformationIcon iconType);

        object GetIcon(string imageName);
    }
}
