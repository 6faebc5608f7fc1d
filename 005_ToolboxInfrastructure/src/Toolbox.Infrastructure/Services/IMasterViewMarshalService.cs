using RENDALOR.UI.WPF.Tools.Decorators.Models;
using System;

namespace Toolbox.Infrastructure.Services;

/// <summary>
/// Hands an option button of a master view on to the host that shows that master view.
/// </summary>
public interface IMasterViewMarshalService
{
    bool Inject(Guid masterViewId, MasterViewOption option);

    bool Eject(Guid masterViewId, MasterViewOption option);
}
