/*
 * Builds the context menu for a data-matrix cell: items from the subclass's GetMenuItems come
 * first, then a Copy item is always added last. The Copy command's can-execute check calls
 * GetContent and stores the text in _content, and executing it puts that stored text on the
 * clipboard. This means the copy uses whatever the most recent can-execute check produced. The
 * default GetContent formats the cell's result through its list, using the imported ClientService.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Prism.Commands;
using RENDALOR.Localization;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Properties;

namespace Toolbox.Infrastructure.Extensibility
{
    public abstract class DM_CopyCommandProvider<TContext> : IMenuItemsProvider<TContext> where TContext : Declarations.DataMatrixCell
    {
        /// <summary>
        /// Written by the Copy command's can-execute check and read when the command executes.
        /// </summary>
        private string _content;

        public TContext Context { get; set; }
        public int Order => int.MaxValue;
        public IEnumerable<object> MenuItems
        {
            get
            {
                var retVal = new List<object>();
                var items = GetMenuItems();
                if (items != null)
                    retVal.AddRange(items);

                // The Copy item is added even when GetMenuItems returns null.
                retVal.Add(new MenuItem
                {
                    Header = Lang.ResourceManager.Translate("MenuItem.Copy"),
                    Command = new DelegateCommand(() => Clipboard.SetDataObject(_content), () =>
                    {
                        _content = GetContent();
                        // Null or empty content disables Copy.
                        return !string.IsNullOrEmpty(_content);
                    })
                });
                return retVal;
            }
        }

        [Import]
        public IToolboxClientService ClientService { get; set; }
        public abstract IEnumerable<object> GetMenuItems();

        public virtual string GetContent()
        {
            var producer = Context.ResultProducer;
            var list = Context.List;

            if (producer != null && list != null)
            {
                return list.GetTextResult(producer, Context.Chemical, Context.AggregatedData, ClientService.Client.GetResultFormatter(null, true, int.MaxValue, true, false));
            }

            // Reached when the cell has no result producer or no list, which disables Copy.
            return null;
        }
    }
}
