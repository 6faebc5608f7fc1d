/*
 * Builds a two-tier selection model over a given item list whose master view opens grouped by each
 * item's Category. The isCheckable flag drives both the buttons panel and the item check boxes.
 */
#nullable disable
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using System.Collections.Generic;
using Toolbox.Infrastructure.TTSC;
using Toolbox.UI.WPF.Controls.TwoTierSelection.Model;

namespace Toolbox.Modules.Report.Wizard
{
  /// <summary>
  /// Report wizard tools.
  /// </summary>
  public static class ReportWizardTools
  {
    #region Public Methods

    /// <summary>
    /// Creates TwoTierSelectionControl model.
    /// </summary>
    /// <param name="items">Items.</param>
    /// <param name="isCheckable">Checkable.</param>
    /// <param name="categoryPropertyName">Category property name.</param>
    /// <returns>TwoTierSelection model.</returns>
    public static TwoTierSelectionModel CreateTtscModel
    (
      List<TwoTierSelectionExtendedItem> items,
      bool isCheckable = true,
      string categoryPropertyName ="Domain"
    )
    {
      // The factory lambda closes over the caller's list itself, not a copy.
      var model = new TwoTierSelectionModel(() => items, true)
      {
        ShowButtonsPanel = isCheckable,
        IsCheckable = isCheckable
      };

      // The option is named by categoryPropertyName, "Domain" by default, but it always groups by
      // Category. The cast throws for objects that are not TwoTierSelectionItem.
      var groupingOption = new MasterViewGroupOption
      (
        categoryPropertyName,
        o => new List<string>
        {
          ((TwoTierSelectionItem)o).Category
        }
      );

      // The option is both registered and selected, so grouping is active from the start.
      model.MasterViewState.GroupingOptions.Add(groupingOption);
      model.MasterViewState.CurrentGroupingOption = groupingOption;

      return model;
    }
    #endregion
  }
}
