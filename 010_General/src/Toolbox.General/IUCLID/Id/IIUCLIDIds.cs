/*
 * Collection of IUCLID id paths that can be enumerated and added to one at a time.
 */
using System.Collections.Generic;

namespace Toolbox.General.IUCLID.Id
{
    public interface IIUCLIDIds
    {
        IEnumerable<IIUCLIDIdPath> IUCLIDId { get; }
        void AddIUCLIDId(IIUCLIDIdPath id);
    }
}
