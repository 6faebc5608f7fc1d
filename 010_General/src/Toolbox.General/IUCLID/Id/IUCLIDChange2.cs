/*
 * Groups the results of an IUCLID change check. The deleted substances, substances to re-import,
 * deleted components, and reference- and root-substance updates are all lists of
 * SubstanceIuclidIDInfo. Newly appearing entities are given as ids. It holds no logic.
 */
using System.Collections.Generic;

namespace Toolbox.General.IUCLID.Id
{
    public class IUCLIDChange2
    {
        public IReadOnlyList<SubstanceIuclidIDInfo> DeletedSubstances { get; set;}
        public IReadOnlyList<SubstanceIuclidIDInfo> ModifiedForReimport { get; set; }
        public IReadOnlyList<SubstanceIuclidIDInfo> DeletedSubstancesComponents { get; set; }
        public IReadOnlyList<SubstanceIuclidIDInfo> RefSubstancesUpdate { get; set; }
        public IReadOnlyList<SubstanceIuclidIDInfo> RootSubstancesUpdate { get; set; }
        public IReadOnlyList<IIUCLIDId> NewEntities { get; set; }
    }
}
