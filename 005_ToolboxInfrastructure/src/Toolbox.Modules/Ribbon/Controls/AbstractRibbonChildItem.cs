/*
 * Base for ribbon child entries, holding the command to run, its caption, an artwork id and a
 * CommandApartment. Only the action and caption are set by the constructor; the others keep
 * default values until assigned.
 */
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Ribbon;
using RENDALOR.Localization;
using System;
using System.Windows.Input;

namespace Toolbox.Modules.Ribbon.Controls
{
    public abstract class AbstractRibbonChildItem : IRibbonStateGroupItem
    {
        public ICommand Action { get; set; }

        public DynamicString Caption { get; set; }

        public CommandApartment CommandApartment { get; set; }

        public string ArtworkId { get; set; }

        public AbstractRibbonChildItem(ICommand action, DynamicString caption)
        {
            Action = action;
            Caption = caption;
        }
    }
}
