/*
 * Describes one ribbon state group: a localized caption plus an editable list of child items.
 */
using System.Collections.Generic;
using RENDALOR.Localization;

namespace Toolbox.Infrastructure.Ribbon.Models.RibbonState
{
    public class RibbonStateGroup : IRibbonStateGroup
    {
        public RibbonStateGroup()
        {
            // Starts empty so items can be added at once; the setter may still replace the list.
            Children = new List<IRibbonStateGroupItem>();
        }

        public DynamicString Caption
        {
            get;
            set;
        }

        public IList<IRibbonStateGroupItem> Children
        {
            get;
            set;
        }
    }
}
