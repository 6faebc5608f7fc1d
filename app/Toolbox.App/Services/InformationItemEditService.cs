using System.ComponentModel.Composition;
using Toolbox.Client.Declarations.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The editing of the information items of a report (the Menus module's list menu imports it and calls none of it yet).
    /// </summary>
    [Export(typeof(IInformationItemEditService))]
    public class InformationItemEditService : IInformationItemEditService
    {
    }
}
