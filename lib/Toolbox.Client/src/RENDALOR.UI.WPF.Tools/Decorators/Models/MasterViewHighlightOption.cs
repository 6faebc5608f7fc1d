using System;
using System.Windows.Media;
using RENDALOR.UI.WPF.Tools.Models;

namespace RENDALOR.UI.WPF.Tools.Decorators.Models
{
    /// <summary>
    /// Colours the items of a master view, optionally with a legend of the colours.
    /// </summary>
    public class MasterViewHighlightOption : MasterViewOption
    {
        private readonly Func<object, Brush> itemStyle;

        public MasterViewHighlightOption()
        {
        }

        public MasterViewHighlightOption(string name, Func<object, Brush> itemStyle)
            : base(name)
        {
            this.itemStyle = itemStyle;
        }

        public virtual bool HasLegend
        {
            get { return false; }
        }

        public virtual Legend GetLegend()
        {
            return null;
        }

        /// <summary>
        /// The brush the item is highlighted with, or null for none.
        /// </summary>
        public virtual Brush GetItemStyle(object item)
        {
            return this.itemStyle?.Invoke(item);
        }
    }
}
