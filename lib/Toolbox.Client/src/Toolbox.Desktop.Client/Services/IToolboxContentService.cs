using System;
using Toolbox.General.Reporting;

namespace Toolbox.Desktop.Client.Services
{
    /// <summary>
    /// The program's content files (icons, images); the shell provides it
    /// </summary>
    public interface IToolboxContentService
    {
        Uri GetInformationItemIconUri(InformationIcon iconType);
    }
}
