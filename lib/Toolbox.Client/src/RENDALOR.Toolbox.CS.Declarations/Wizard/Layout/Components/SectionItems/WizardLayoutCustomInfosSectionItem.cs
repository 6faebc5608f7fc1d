using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems
{
    /// <summary>
    /// The information items a section reports, in order; the user adds, removes and moves them.
    /// </summary>
    public class WizardLayoutCustomInfosSectionItem : WizardLayoutSectionItem
    {
        public List<InfoItemRef> CustomInfos { get; set; } = new List<InfoItemRef>();

        /// <summary>
        /// Gets or sets a value indicating whether the user may not change the items.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public event Action<InfoItemRef> ItemAdded;

        public event Action<InfoItemRef> ItemRemoved;

        /// <summary>
        /// An item moved up from the given index.
        /// </summary>
        public event Action<int> ItemMovedUp;

        /// <summary>
        /// An item moved down from the given index.
        /// </summary>
        public event Action<int> ItemMovedDown;

        public void RaiseItemAdded(InfoItemRef item) => ItemAdded?.Invoke(item);

        public void RaiseItemRemoved(InfoItemRef item) => ItemRemoved?.Invoke(item);

        /// <summary>
        /// Moves the item one place up; the first stays where it is.
        /// </summary>
        public void MoveItemUp(InfoItemRef item)
        {
            var index = CustomInfos.IndexOf(item);
            if (index <= 0)
            {
                return;
            }

            CustomInfos.RemoveAt(index);
            CustomInfos.Insert(index - 1, item);
            ItemMovedUp?.Invoke(index);
        }

        /// <summary>
        /// Moves the item one place down; the last stays where it is.
        /// </summary>
        public void MoveItemDown(InfoItemRef item)
        {
            var index = CustomInfos.IndexOf(item);
            if (index < 0 || index >= CustomInfos.Count - 1)
            {
                return;
            }

            CustomInfos.RemoveAt(index);
            CustomInfos.Insert(index + 1, item);
            ItemMovedDown?.Invoke(index);
        }
    }
}
