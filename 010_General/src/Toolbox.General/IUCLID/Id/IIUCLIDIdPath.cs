/*
 * IUCLID id that also carries a read-only ordered list of ids as its path.
 */
using System.Collections.Generic;

namespace Toolbox.General.IUCLID.Id
{
    public interface IIUCLIDIdPath : IIUCLIDId
    {
        IReadOnlyList<IIUCLIDId> Path { get; }
    }
}
