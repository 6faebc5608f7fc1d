/*
 * Adds or removes an option on the master view with a given id, reporting success.
 */
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using System;

namespace Toolbox.Infrastructure.Services;

public interface IMasterViewOptionHost
{
    bool Inject(Guid masterViewId, MasterViewOption option);

    bool Eject(Guid masterViewId, MasterViewOption option);
}
