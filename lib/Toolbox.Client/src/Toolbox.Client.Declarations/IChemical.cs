using System;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A chemical of a chemical list
    /// </summary>
    public interface IChemical
    {
        Guid Id { get; }
    }
}
