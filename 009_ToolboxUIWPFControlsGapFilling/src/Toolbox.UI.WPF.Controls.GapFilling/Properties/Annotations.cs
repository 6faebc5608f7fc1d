using System;

namespace Toolbox.UI.WPF.Controls.GapFilling.Properties
{
    /// <summary>
    /// Marks the method that raises PropertyChanged for the property named by its argument (code analysis only).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
