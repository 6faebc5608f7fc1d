/*
 * Chemical that also lists its raw IUCLID ids.
 */
using Toolbox.General.IUCLID.Id;
using System.Collections.Generic;

namespace Toolbox.General.Server
{
    public interface IChemIUCLID : IChem
    {
        IEnumerable<IUCLIDIdRawToolboxId> IUCLIDIds { get; }
    }
}
