using System;

namespace RENDALOR.UI.WPF.Tools.Decorators.Models
{
    /// <summary>
    /// What a master view must recompute on <see cref="MasterViewDecoratorState.Update"/>.
    /// </summary>
    [Flags]
    public enum MasterViewUpdateOptions
    {
        ResetFilter = 1,
        ResetGrouping = 2,
        ResetFilterAndGrouping = ResetFilter | ResetGrouping
    }
}
