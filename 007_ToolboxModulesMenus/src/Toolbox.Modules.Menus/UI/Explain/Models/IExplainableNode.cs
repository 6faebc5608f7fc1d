using Toolbox.Client.Declarations.Interfaces;

namespace Toolbox.Modules.Menus.UI.Explain.Models;
/// <summary>
/// A node that can be identified only with a result.
/// </summary>
public interface IExplainableNode
{
    /// <summary>
    /// Read-only here; each implementer decides how this result is supplied.
    /// </summary>
    IExplainResult ResultToExplain { get; }
}
