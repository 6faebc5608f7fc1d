using System;
using System.ComponentModel;
namespace Toolbox.General.System
{
    /// <summary>
    /// Implements this interface to offer an About dialog with the quote
    /// of the description, version and acknowledgement of an module.
    /// </summary>
    public interface IToolboxModuleAbout
    {
        /// <summary>
        /// The module donator if any.
        /// </summary>
        string Donator { get; }

        /// <summary>
        /// The module description if any.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The module author if any.
        /// </summary>
        string Author { get; }

        /// <summary>
        /// The version to show. Version type (Still, Obsolete, Deprectad, etc.)
        /// can be shown as well.
        /// </summary>
        string Version { get; }
    }
}
