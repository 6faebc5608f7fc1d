using System;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A chemical of a chemical list
    /// </summary>
    public interface IChemical
    {
        Guid Id { get; }

        /// <summary>
        /// The list the chemical is shown in
        /// </summary>
        IChemicalList List { get; }

        IDocument Document { get; }
    }
}
