/*
 * Manages ribbon tabs: listing and adding them, reading the selected one, showing or hiding one,
 * and finding one by type; it also exposes extra panels.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Localization;

namespace Toolbox.Infrastructure.Ribbon
{
    public interface IRibbon
    {
        IRibbonExtraPanels ExtraPanels { get; }

        IEnumerable<IRibbonTab> Tabs();

        /// <summary>
        /// Obsolete string overload; the DynamicString overload below takes the same kinds of
        /// arguments, both defaulting the position to int.MaxValue.
        /// </summary>
        [Obsolete]
        IRibbonTab AddTab(string caption, RibbonTabType type, string artworkKey = "", int priority = int.MaxValue);

        IRibbonTab AddTab(DynamicString caption, RibbonTabType type, string ArtworkId = "", int Position = int.MaxValue);

        IRibbonTab SelectedTab { get; }

        void SetTabVisible(IRibbonTab tab, bool isVisible = true);

        IRibbonTab FindTab(RibbonTabType ribbonTabType);

        RibbonTabType GetSelectedTabType();
    }
}
