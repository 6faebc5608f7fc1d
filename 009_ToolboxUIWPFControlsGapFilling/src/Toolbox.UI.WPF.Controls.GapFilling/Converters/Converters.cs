/*
 * WPF value converters that turn gap-filling view state into visibility and display text for XAML
 * bindings. Most read a GapFillingView: its StateViews kind, and, depending on the converter, its
 * ApproachType, selection, hidden flag or abstract-chart flag. HasChildConverter instead checks an
 * OptionNode against the session view model passed as the converter parameter. Only
 * ExpandedToVisibilityConverter converts back; every other ConvertBack throws
 * NotImplementedException, so those bindings must be one-way. Null or unmatched input usually
 * gives Collapsed, but ItemNameConverter returns Binding.DoNothing and
 * StateViewsToStateTitleConverter throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Toolbox.General.Predictions;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.Charts;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;


namespace Toolbox.UI.WPF.Controls.GapFilling.Converters
{
    /// <summary>
    /// Maps a bool to Visible or Collapsed. Convert unboxes the value directly, so a null or
    /// non-bool value throws instead of falling back to a default.
    /// </summary>
    public class ExpandedToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool) value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Visible gives true, so Hidden and Collapsed both convert back to false.
            if ((Visibility) value == Visibility.Visible)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Shows an expander-style marker for an option node. The binding must pass the session view
    /// model as ConverterParameter, or the result is always Collapsed.
    /// </summary>
    public class HasChildConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as OptionNode;
            var viewModel = parameter as GapFillingSessionControlViewModel;
            if (item != null && viewModel != null)
            {
                // An indeterminate selection (IsSelected null) or a node without children stays
                // Collapsed.
                if (item.IsSelected.HasValue && item.Children.Any())
                {
                    // A selected parent that is already the CurrentSubtree is hidden, so the
                    // marker only appears for subtrees not currently shown.
                    if (item.IsSelected.Value && viewModel.CurrentSubtree != item)
                        return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }


    }

    /// <summary>
    /// Visibility depends on both the prediction approach and the view kind. For example, a KBP
    /// view in Prediction state is Collapsed, while a GC view in Prediction state is Visible.
    /// </summary>
    public class IsNotTrendConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var state = value as GapFillingView;
            if (state == null)
                return Visibility.Collapsed;
            
            switch (state.ApproachType)
            {
                case ToolboxPredictionApproach.KBP:
                    return state.StateViews == EnGfStateViewTypes.Intercorrelation ? Visibility.Visible: Visibility.Collapsed;
                    
                // GC gets the same result as the MLR group below: Visible for Intercorrelation or
                // Prediction.
                case ToolboxPredictionApproach.GC:
                    if (state.StateViews == EnGfStateViewTypes.Intercorrelation || state.StateViews == EnGfStateViewTypes.Prediction)
                        return Visibility.Visible;
                    return Visibility.Collapsed;
                    
                case ToolboxPredictionApproach.MLR:
                case ToolboxPredictionApproach.PCA:
                case ToolboxPredictionApproach.PARAFAC2:
                case ToolboxPredictionApproach.ANNMLP:
                    return (state.StateViews == EnGfStateViewTypes.Prediction || state.StateViews == EnGfStateViewTypes.Intercorrelation) ? Visibility.Visible : Visibility.Collapsed; 
            }

            // Approaches not listed in the switch fall through to Collapsed.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A view must be both selected and not hidden before its kind is considered.
    /// </summary>
    public class IsRefreshableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var state = value as GapFillingView;
            if (state != null)
            {
                if (!state.IsSelected || !state.IsNotHidden)
                    return Visibility.Collapsed;
            }
            // A null or non-GapFillingView value skips the check above and is collapsed here.
            if (state == null)
                return Visibility.Collapsed;
            // The five chart-style kinds are refreshable. Statistics, Descriptors and any other
            // value stay Collapsed.
            switch (state.StateViews)
            {

                case EnGfStateViewTypes.Prediction:
                case EnGfStateViewTypes.Endpoint:
                case EnGfStateViewTypes.Intercorrelation:
                case EnGfStateViewTypes.Residuals:
                case EnGfStateViewTypes.FreeList:
                    return Visibility.Visible;
                case EnGfStateViewTypes.Statistics:
                case EnGfStateViewTypes.Descriptors:
                    return Visibility.Collapsed;
                default:
                    return Visibility.Collapsed;
            }
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Accepts the same five kinds as IsRefreshableConverter but ignores selection and hidden
    /// flags. Abstract chart views are always Collapsed.
    /// </summary>
    public class IsViewDrawableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var state = value as GapFillingView;
            if (state == null || state.IsAbstractChart)
                return Visibility.Collapsed;
            if (state.StateViews == EnGfStateViewTypes.FreeList ||
                state.StateViews == EnGfStateViewTypes.Intercorrelation ||
                state.StateViews == EnGfStateViewTypes.Prediction ||
                state.StateViews == EnGfStateViewTypes.Residuals ||
                state.StateViews == EnGfStateViewTypes.Endpoint)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Supplies the display name of a view tab or list entry.
    /// </summary>
    public class ItemNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var state = value as GapFillingView;
            // Binding.DoNothing leaves the target's current text unchanged rather than clearing
            // it.
            if (state == null)
                return Binding.DoNothing;
            // Abstract chart views carry their own Caption and bypass the per-kind settings
            // lookup.
            if (state is AbstractChartView)
            {
                return (state as AbstractChartView).Caption;
            }
            EnGfStateViewTypes type = state.StateViews;
            // Other views take their name from ConfigurationConstants.StatesSettings, keyed by
            // view kind.
            return ConfigurationConstants.StatesSettings[type];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class StateViewsToStateTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed EnGfStateViewTypes. Each kind maps to a fixed resource key
            // that is localized through Lang.ResourceManager, so keys must match the localization
            // entries exactly.
            switch ((EnGfStateViewTypes)value)
            {
                case EnGfStateViewTypes.Prediction:
                    return Lang.ResourceManager.Translate("PredictionViewLabel");

                case EnGfStateViewTypes.Endpoint:
                    return Lang.ResourceManager.Translate("EndpointViewLabel");

                case EnGfStateViewTypes.Intercorrelation:
                    return Lang.ResourceManager.Translate("IntercorrelationLabel");

                case EnGfStateViewTypes.Residuals:
                    return Lang.ResourceManager.Translate("ResidiualsViewLabel");
                case EnGfStateViewTypes.FreeList:
                    return Lang.ResourceManager.Translate("CumulativeFrequencyViewLabel");
                case EnGfStateViewTypes.Statistics:
                    return Lang.ResourceManager.Translate("StatisticsViewLabel");
                case EnGfStateViewTypes.Descriptors:
                    return Lang.ResourceManager.Translate("DescriptorsViewLabel");
                default:
                    // A kind without a case throws here, so adding an enum member requires adding
                    // a label case.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
