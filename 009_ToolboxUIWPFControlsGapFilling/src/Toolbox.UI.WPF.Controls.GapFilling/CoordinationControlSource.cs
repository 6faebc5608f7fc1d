/*
 * Bundles the gap-filling views, the chemical list state and a concurrent bag of descriptors into
 * one data source for the gap-filling window content. The constructor stores the three references
 * as given, and none of them can be replaced from outside afterwards.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Windows;
    using Toolbox.Client.Declarations;
    using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;

    /// <summary>
    ///   Represents data source for user control that represents window content for gap filling.
    /// </summary>
    public class CoordinationControlSource
    {
        /// <summary>
        /// The arguments are stored without null checks, so a null argument only shows up when a
        /// property is read.
        /// </summary>
        public CoordinationControlSource(IEnumerable<GapFillingView> views, IGapFillingStateList list,  ConcurrentBag<Models.Descriptor> calc)
        {
            this.ChemicalList = list;
            this.Calculators = calc;
            this.Views = views;
        }
        
        public IEnumerable<GapFillingView> Views { get; private set; }

        public IGapFillingStateList ChemicalList { get; private set; }

        ConcurrentBag<Models.Descriptor> Calculators { get; set; }
    }
}
