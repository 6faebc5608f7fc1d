/*
 * Connects a DescriptorsView to this control. Setting DataSource resolves a DescriptorsViewModel
 * from the service locator, loads the view into it and makes it the DataContext, so the XAML
 * bindings resolve against that view model. MEF exports the control as non-shared, so each import
 * gets its own instance.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonServiceLocator;
using RENDALOR.UoM.Interfaces;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;

namespace Toolbox.UI.WPF.Controls.GapFilling
{
    /// <summary>
    /// Interaction logic for DescriptorsControl.xaml
    /// </summary>
    [Export(typeof(DescriptorsControl))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DescriptorsControl : UserControl
    {
        /// <summary>
        /// The default is null, and WPF invokes the callback only when the value actually changes,
        /// so assigning the same view again does not reload it.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(DescriptorsView), typeof(DescriptorsControl), new PropertyMetadata(null, OnDataSourceChanged));

        public DescriptorsView DataSource
        {
            get => (DescriptorsView)GetValue(DataSourceProperty);
            set => SetValue(DataSourceProperty, value);
        }

        private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not DescriptorsControl control)
            {
                return;
            }

            // The view model is retrieved from the service locator, the view is loaded into it and the view model becomes the data context of the control.

            var viewModel = ServiceLocator.Current.GetInstance<DescriptorsViewModel>();
            
            // Assigning null returns here and leaves the previous DataContext in place.
            if (e.NewValue is not DescriptorsView dataSource)
            {
                return;
            }

            if (viewModel != null)
            {
                viewModel.LoadView(dataSource);
            }
            // This runs even when the locator yields null, and then the DataContext becomes null.
            control.DataContext = viewModel;
        }

        public DescriptorsControl()
        {
            InitializeComponent();
        }
    }
}
