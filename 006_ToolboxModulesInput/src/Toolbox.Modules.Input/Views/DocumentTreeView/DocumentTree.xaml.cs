/*
 * Hosts the document tree as a control that is exported as IDocumentTree and receives its view
 * model, menu service and integration service through property imports. Setting the view model
 * also makes it the DataContext, and the public selection properties reach it through that
 * DataContext on the UI dispatcher. KeepAlwaysVisible adds or removes the hosting pane item in the
 * left panel's shared items. If the control has no pane item parent yet, the request is cached and
 * replayed on Loaded. A right-click builds a context menu from the menu service for the clicked
 * document or list, then puts expand-all and collapse-all entries in front that walk the model
 * tree recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;

using Toolbox.Client.Declarations;

using Toolbox.Infrastructure;
using Toolbox.Infrastructure.SidePanel;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using System.Windows.Media;
using System.Windows.Input;

using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;

using Toolbox.Modules.Input.Views.DocumentTreeView.Models;
using Toolbox.Modules.Input.Properties;


namespace Toolbox.Modules.Input.Views.DocumentTreeView
{
    [Export(typeof(IDocumentTree))]
    public partial class DocumentTree : UserControl, IDocumentTree
    {
        #region Fields

        private DocumentTreeViewModel viewModel = null;

        // wenn aktuell KeepAlwaysVisible gesetzt werden soll, da Aufruf von aussen bevor IntegrationService gesetzt wurde
        private bool? keepAlwaysVisible = null;

        private IToolboxMenuService menuService = null;

        private IModuleIntegrationService integrationService = null;

        #endregion Fields

        #region Constructor

        public DocumentTree()
        {
            InitializeComponent();

            // Loaded can fire more than once, but the finally block clears the cached value, so
            // each cached request is replayed at most once, even if the call throws.
            this.Loaded += (s, e) =>
            {
                // evaluate cashed argument if set (KeepAlwaysVisible has been set before MainFram constructor has finished)
                if (this.keepAlwaysVisible is not null)
                {
                    try
                    {
                        this.KeepAlwaysVisible(this.keepAlwaysVisible.Value);
                    }
                    finally
                    {
                        this.keepAlwaysVisible = null;
                    }
                }
            };
        }

        #endregion Constructor

        #region Import/Export

        [Import]
        public DocumentTreeViewModel ViewModel
        {
            get { return this.viewModel; }
            set
            {
                this.viewModel = value;
                // Bindings in XAML and the SelectedDocument and SelectedChemicalList accessors
                // read DataContext rather than the field, so both must point at the same model.
                this.DataContext = this.viewModel;
            }
        }

        [Import]
        public IToolboxMenuService MenuService
        {
            get { return this.menuService; }
            set { this.menuService = value; }
        }

        [Import]
        public IModuleIntegrationService IntegrationService
        {
            get { return this.integrationService; }
            set { this.integrationService = value; }
        }

        public IDocument SelectedDocument
        {
            get
            {
                IDocument result = null;
                // Dispatcher.Invoke runs synchronously, so result is assigned before the return
                // even when the caller is on another thread; if DataContext is not a
                // DocumentTreeViewModel the result stays null.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (this.DataContext is DocumentTreeViewModel viewModel)
                    {
                        result = viewModel.SelectedDocument;
                    }
                });
                return result;
            }
            set
            {
                // The view model's setter publishes selection events and raises PropertyChanged,
                // so the assignment is marshalled onto the UI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (this.DataContext is DocumentTreeViewModel viewModel)
                    {
                        viewModel.SelectedDocument = value;
                    }
                });
            }
        }

        public Client.Declarations.IChemicalList SelectedChemicalList
        {
            get
            {
                IChemicalList result = null;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (this.DataContext is DocumentTreeViewModel viewModel)
                    {
                        result = viewModel.SelectedChemicalList;
                    }
                });
                return result;
            }
            set
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (this.DataContext is DocumentTreeViewModel viewModel)
                    {
                        viewModel.SelectedChemicalList = value;
                    }
                });
            }
        }

        /// <summary>
        /// Uses IntegrationService, so it can only succeed after imports are satisfied and the
        /// control sits inside an IPaneItem; otherwise only the last requested value is kept.
        /// </summary>
        public void KeepAlwaysVisible(bool keepVisible)
        {
            if (this.Parent is IPaneItem paneItem)
            {
                if (keepVisible)
                {
                    // The Contains checks keep SharedItems free of duplicates when called
                    // repeatedly with true, and skip removal when the item was never added.
                    if (!this.IntegrationService.LeftPanel.SharedItems.Contains(paneItem))
                    {
                        this.IntegrationService.LeftPanel.SharedItems.Add(paneItem);
                    }
                }
                else
                {
                    if (this.IntegrationService.LeftPanel.SharedItems.Contains(paneItem))
                    {
                        this.IntegrationService.LeftPanel.SharedItems.Remove(paneItem);
                    }
                }
            }
            else
            {
                // cache argument for later evaluation
                this.keepAlwaysVisible = keepVisible;
            }
        }

        /// <summary>
        /// Updates the appearance of the chemical lists shown in the tree
        /// </summary>
        /// <param name="list">only this list is updated, if <c>null</c> all lists visible in the tree are updated.</param>
        public void UpdateListAppearance(IChemicalList list = null)
        {
            // proceed delegating task to model
            this.viewModel?.SynchronizeListAppearance(list);
        }


        #endregion Import/Export

        #region Events

        /// <summary>
        /// Replaces the XAML context menu on every right-click, so the menu always reflects the
        /// item under the mouse at that moment.
        /// </summary>
        private void Tree_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // clear standard context menu set in XAML file
            this.ContextMenu = null;

            // try to set context to underlying document
            DependencyObject obj = e.OriginalSource as DependencyObject;
            // Walks up the visual tree from the clicked element to the nearest TreeViewItem; a
            // click on empty tree space ends with obj null and no item-specific menu.
            while ((obj is not null) && (!(obj is TreeViewItem))) { obj = VisualTreeHelper.GetParent(obj); }

            if (obj is not null)
            {
                TreeViewItem item = obj as TreeViewItem;
                object treeItem = item.DataContext;
                if (treeItem is not null)
                {
                    // Document nodes get the document menu; every other item with a data context
                    // is handled as a ChemicalListModel and gets the list menu.
                    if (treeItem is DocumentModel)
                    {
                        IDocument document = (treeItem as DocumentModel).Document;
                        this.ContextMenu = this.MenuService.GetContextMenu(document);
                    }
                    else
                    {
                        IChemicalList list = (treeItem as ChemicalListModel).List;
                        this.ContextMenu = this.MenuService.GetContextMenu(list);
                    }
                }
            }

            // default, init empty context menu
            this.ContextMenu ??= new ContextMenu();

            // always append expand/collapse all buttons
            this.AppendContextMenuItems(this.ContextMenu);

            // The menu is opened explicitly because it is assigned in this handler rather than
            // being shown by the default right-click behaviour.
            this.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Passed as a factory to the localization helper, which builds the localized menu item;
        /// the command's enabled state comes from CanCollapseAll.
        /// </summary>
        private MenuItem CreateCollapseAll() => new()
        {
            Command = new ActionCommand(this.CollapseAll, this.CanCollapseAll),
        };

        private MenuItem CreateExpandAll() => new()
        {
            Command = new ActionCommand(this.ExpandAll, this.CanExpandAll),
        };

        /// <summary>
        /// Check whether there is any item marked as being not expanded and having any children
        /// </summary>
        /// <returns></returns>
        private bool CanExpandAll()
            => this.FindAtleastOne(this.ViewModel.Documents, model => !model.IsExpanded && model.Children.Count > 0);

        /// <summary>
        /// Check whether there is any item marked as being expanded and having any children
        /// </summary>
        /// <returns></returns>
        private bool CanCollapseAll()
            => this.FindAtleastOne(this.ViewModel.Documents, model => model.IsExpanded && model.Children.Count > 0);

        /// <summary>
        /// Sets IsExpanded on every node in the tree, including leaves, since FindAll applies the
        /// action without any filter.
        /// </summary>
        private void ExpandAll()
        {
            this.FindAll(this.ViewModel.Documents, model => model.IsExpanded = true);
        }

        private void CollapseAll()
        {
            this.FindAll(this.ViewModel.Documents, model => model.IsExpanded = false);
        }

        /// <summary>
        /// Depth-first, pre-order traversal that runs the action on each parent before recursing
        /// into its Children; despite the name it collects nothing.
        /// </summary>
        private void FindAll(IEnumerable<ChemicalListModel> souce, Action<ChemicalListModel> OnChild)
        {
            foreach (var model in souce)
            {
                OnChild(model);
                this.FindAll(model.Children, OnChild);
            }
        }

        /// <summary>
        /// Depth-first search that returns true at the first node matching the predicate and stops
        /// walking. An empty source, or a tree with no match, yields false.
        /// </summary>
        private bool FindAtleastOne(IEnumerable<ChemicalListModel> source, Predicate<ChemicalListModel> OnChild)
        {
            foreach (var model in source)
            {
                if (OnChild(model))
                    return true;
                if (this.FindAtleastOne(model.Children, OnChild))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Append utility menu items for all modes, independent from underlying (potentially context-dependand) content
        /// </summary>
        /// <param name="menu"></param>
        private void AppendContextMenuItems(ContextMenu menu)
        {
            // Add separator only if there are loaded items
            if (menu.Items.Count > 0)
                menu.Items.Insert(0, new Separator());

            // Both entries are inserted at index 0, so the second insert lands on top. For a menu
            // of three service items the result is: Collapse all, Expand all, separator, then the
            // three items.
            menu.Items.Insert(0, LocalizationTechnique.CreateDynamicMenuItem(this.CreateExpandAll, "DocumentTree.MenuItem.ExpandAll", Lang.ResourceManager));
            menu.Items.Insert(0, LocalizationTechnique.CreateDynamicMenuItem(this.CreateCollapseAll, "DocumentTree.MenuItem.CollapseAll", Lang.ResourceManager));

        }

        #endregion Events
    }
}
