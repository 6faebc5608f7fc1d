/*
 * Chemical search result that enumerates chemicals and carries a success flag and a message.
 */
using System.Collections.Generic;

namespace Toolbox.General.Server
{
    public interface ISearchChemResult : IEnumerable<IChem>
    {
        bool Result { get; }
        string Message { get; }
    }
}
