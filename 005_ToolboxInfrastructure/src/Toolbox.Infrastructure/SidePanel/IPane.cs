/*
 * Describes a side-panel pane with a Guid id and its views. AddView has string and DynamicString
 * caption overloads, both expanded by default and returning an IPaneItem.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using RENDALOR.Localization;

namespace Toolbox.Infrastructure.SidePanel
{
   
        public interface IPane
        {
            Guid Id { get; }

            IEnumerable<Object> Views { get; }

            [Obsolete("Supports legacy strings in caption. It is adviced to use new function that supports the RENDALOR.Localization")]
            IPaneItem AddView(string caption, FrameworkElement view, bool isExpanded = true);
            IPaneItem AddView(DynamicString caption, FrameworkElement view, bool isExpanded = true);
    }
}
