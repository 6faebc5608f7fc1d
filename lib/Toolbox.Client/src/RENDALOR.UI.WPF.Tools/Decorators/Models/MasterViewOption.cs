using System.Threading.Tasks;

namespace RENDALOR.UI.WPF.Tools.Decorators.Models
{
    /// <summary>
    /// An option of a master view (grouping, sorting or highlighting) that the user can pick.
    /// </summary>
    public abstract class MasterViewOption
    {
        protected MasterViewOption()
        {
        }

        protected MasterViewOption(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets or sets the caption of the option.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the option's level (PRQL), set by the predefined options.
        /// </summary>
        public int PRQL { get; set; }

        /// <summary>
        /// Called by the master view when the option becomes the current one.
        /// </summary>
        /// <param name="activatedByUser">True when the user picked the option.</param>
        public virtual Task OnActivated(bool activatedByUser)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called by the master view when the option stops being the current one.
        /// </summary>
        public virtual void OnDeactivated()
        {
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
