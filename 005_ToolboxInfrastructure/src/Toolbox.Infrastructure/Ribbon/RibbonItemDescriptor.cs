using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RENDALOR.Localization;
using CommonServiceLocator;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Ribbon.Controls;
using Toolbox.Modules.Ribbon.Models;

namespace Toolbox.Infrastructure.Ribbon
{
    /// <summary>
    /// Descriptor of ribbon element - button.
    /// </summary>
    public class RibbonItemDescriptor
    {
        private System.Windows.Input.ICommand _command;
        private string _helpTopic;
        private DynamicString _name;
        private string _artworkId;
        private string _invokeName;
        private Key _hotKey;
        private ModifierKeys _modifier;
        private RibbonItemTooltip _tooltip;
        private CommandApartment _commandApartment;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonItemDescriptor"/> class.
        /// </summary>
        public RibbonItemDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonItemDescriptor"/> class.
        /// </summary>
        /// <param name="ribbonItem">The ribbon item.</param>
        public RibbonItemDescriptor(AbstractRibbonChildItem ribbonItem)
        {
            // Tooltip and help topic exist only on StandardRibbonChildItem, so for other items
            // they stay null and CreateTooltip returns null.
            Name = ribbonItem.Caption;
            Command = ribbonItem.Action;
            CommandApartment = ribbonItem.CommandApartment;
            ArtworkId = ribbonItem.ArtworkId;

            if (ribbonItem is StandardRibbonChildItem standardRibbonItem)
            {
                Tooltip = standardRibbonItem.Tooltip;
                HelpTopic = standardRibbonItem.HelpTopic;
            }
        }

        /// <summary>
        /// Help topic identification string.
        /// </summary>
        public string HelpTopic
        {
            get => _helpTopic;
            set => _helpTopic = value;
        }

        /// <summary>
        /// Only Control is shortened. Combined flags fall back to the enum text, e.g. Control|Shift
        /// gives "Control, Shift".
        /// </summary>
        private static string GetModifierKeyString(ModifierKeys modifier)
        {
            if (modifier == ModifierKeys.Control)
                return "Ctrl";

            return modifier.ToString();
        }

        /// <summary>
        /// Example: F5 with Control gives "Ctrl+F5". A modifier without a key gives "Ctrl+", and
        /// neither gives "".
        /// </summary>
        private string GetHotKeyString()
        {
            string hotKeyString = "";
            if (HotKey != Key.None)
                hotKeyString = HotKey.ToString();
            if (Modifier != ModifierKeys.None)
                hotKeyString = GetModifierKeyString(Modifier) + "+" + hotKeyString;
            return hotKeyString;
        }

        /// <summary>
        /// Creates the tooltip.
        /// </summary>
        /// <returns></returns>
        public ToolTip CreateTooltip()
        {
            // Without a tooltip descriptor there is no tooltip, and SetTooltip leaves the
            // element's tooltip unchanged.
            if (Tooltip == null)
                return null;

            var toolTip = TooltipHelper.CreateToolTip(Tooltip);

            // F1 is set as the help key on every tooltip, whatever the item's own hot key.
            toolTip.HelpKey = Key.F1;

            string hotKeyString = GetHotKeyString();
            if (!string.IsNullOrWhiteSpace(hotKeyString))
                toolTip.HotKeyText = $" ({hotKeyString}) ";

            return toolTip;
        }

        /// <summary>
        /// Sets the tooltip for specified element
        /// </summary>
        /// <param name="element">element to associate with tooltip.</param>
        public void SetTooltip(FrameworkElement element)
        {
            var tooltip = CreateTooltip();

            if (tooltip != null)
            {
                element.ToolTip = tooltip;
                // Lets the tooltip still show while the command keeps the element disabled.
                element.SetValue(ToolTipService.ShowOnDisabledProperty, true);
            }
        }

        public void RegisterKeyboardShortcuts(IRibbonTab ribbonTab)
        {
            // A shortcut needs a key; the modifier may be None.
            if (Command == null || HotKey == Key.None)
                return;
            // The keyboard service is looked up through ServiceLocator at each call, not held by
            // the descriptor.
            var keyboardService = ServiceLocator.Current.GetInstance<IKeyboardShortcutsService>();
            keyboardService.RegisterShortcut(Command, HotKey, Modifier, ribbonTab);
        }

        /// <summary>
        /// Name of UI element, which is displayed in ribbon.
        /// </summary>
        public DynamicString Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Ribbon item icon identifier.
        /// </summary>
        public string ArtworkId
        {
            get => _artworkId;
            set => _artworkId = value;
        }

        /// <summary>
        /// Name used to recognize the invocation of the WPF control.
        /// </summary>
        public string InvokeName
        {
            get => _invokeName;
            set => _invokeName = value;
        }

        /// <summary>
        /// Hot key for this button. If defined supports keyboard invocation of this action.
        /// </summary>
        public Key HotKey
        {
            get => _hotKey;
            set => _hotKey = value;
        }

        public ModifierKeys Modifier
        {
            get => _modifier;
            set => _modifier = value;
        }

        /// <summary>
        /// Ribbon item tooltip descriptor.
        /// </summary>
        public RibbonItemTooltip Tooltip
        {
            get => _tooltip;
            set => _tooltip = value;
        }

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>
        /// The command.
        /// </value>
        public System.Windows.Input.ICommand Command
        {
            // A plain command is wrapped in a new ApartmentCommand on every read, using
            // CommandApartment as it is at that moment, so two reads give different instances. An
            // ApartmentCommand is returned as it is.
            get => _command is ApartmentCommand ? _command : new ApartmentCommand(_command, CommandApartment);
            set => _command = value;
        }

        /// <summary>
        /// The command apartment for threaded operation.
        /// Use to set <see cref="AbstractRibbonChildItem.CommandApartment"/>.
        /// </summary>
        public CommandApartment CommandApartment
        {
            get => _commandApartment;
            set => _commandApartment = value;
        }
    }
}
