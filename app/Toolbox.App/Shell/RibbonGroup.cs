using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using RENDALOR.Localization;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Shell
{
    /// <summary>
    /// A group of a ribbon tab: its buttons and drop-down buttons, bound to the descriptors' commands. A descriptor's
    /// invoke name is registered with the command invoke service and its hot key with the keyboard shortcuts service.
    /// </summary>
    public class RibbonGroup : IRibbonGroup
    {
        internal static readonly Thickness ItemMargin = new Thickness(2);

        private readonly StackPanel items = new StackPanel { Orientation = Orientation.Horizontal };
        private readonly IToolboxCommandInvokeService commandInvokeService;

        public RibbonGroup(IRibbonTab ribbonTab, DynamicString caption, IToolboxCommandInvokeService commandInvokeService)
        {
            RibbonTab = ribbonTab;
            this.commandInvokeService = commandInvokeService;
            View = new GroupBox { Header = caption?.DisplayText, Content = this.items };
        }

        internal GroupBox View { get; }

        public IRibbonTab RibbonTab { get; }

        public void AddButton(RibbonItemDescriptor descriptor)
        {
            this.items.Children.Add(CreateButton(descriptor));
        }

        /// <summary>
        /// A button for <paramref name="descriptor"/> with an arrow beside it that opens the drop-down list.
        /// </summary>
        public void AddDropDownButton(RibbonItemDescriptor descriptor, List<RibbonItemDescriptor> dropDownList)
        {
            var menu = new ContextMenu();
            foreach (var item in dropDownList)
            {
                var menuItem = new MenuItem { Header = item.Name?.DisplayText, Command = Join(item) };
                item.SetTooltip(menuItem);
                menu.Items.Add(menuItem);
            }

            var arrow = new Button { Content = "\u25BE", Margin = new Thickness(0, 2, 2, 2) };
            arrow.Click += (sender, e) =>
            {
                menu.PlacementTarget = arrow;
                menu.Placement = PlacementMode.Bottom;
                menu.IsOpen = true;
            };

            var button = CreateButton(descriptor);
            button.Margin = new Thickness(2, 2, 0, 2);
            this.items.Children.Add(new StackPanel { Orientation = Orientation.Horizontal, Children = { button, arrow } });
        }

        private Button CreateButton(RibbonItemDescriptor descriptor)
        {
            var button = new Button { Content = descriptor.Name?.DisplayText, Command = Join(descriptor), Margin = ItemMargin };
            descriptor.SetTooltip(button);
            return button;
        }

        /// <summary>
        /// The descriptor's command (read once: each read wraps it anew), registered under its invoke name and hot key.
        /// </summary>
        private ICommand Join(RibbonItemDescriptor descriptor)
        {
            ICommand command = descriptor.Command;
            if (!string.IsNullOrEmpty(descriptor.InvokeName))
            {
                this.commandInvokeService.Register(descriptor.InvokeName, command);
            }

            descriptor.RegisterKeyboardShortcuts(RibbonTab);
            return command;
        }
    }
}
