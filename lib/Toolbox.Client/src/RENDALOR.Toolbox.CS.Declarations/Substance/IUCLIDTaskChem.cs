using System;
using System.Collections.Generic;
using Toolbox.General.IUCLID.Id;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Substance
{
    /// <summary>
    /// A chemical found by an IUCLID search, with the ids of the IUCLID entities it was found in.
    /// </summary>
    [Serializable]
    public class IUCLIDTaskChem : TaskChem, IChemIUCLID
    {
        public IUCLIDTaskChem(Guid id, IEnumerable<IUCLIDIdRawToolboxId> iuclidIds)
            : base(id)
        {
            IUCLIDIds = new List<IUCLIDIdRawToolboxId>(iuclidIds);
        }

        public IEnumerable<IUCLIDIdRawToolboxId> IUCLIDIds { get; }
    }
}
