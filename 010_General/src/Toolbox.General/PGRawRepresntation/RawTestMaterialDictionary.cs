/*
 * Two lookup tables keyed by integer. The fields are readonly, but the dictionaries themselves can
 * still be filled and changed.
 */
using System.Collections.Generic;

namespace Toolbox.General.PGRawRepresntation
{
    public class RawTestMaterialDictionary
    {
        public readonly Dictionary<int, (int TestMaterialId, string TestMaterialDescription)> TestMaterialsByData = new Dictionary<int, (int TestMaterialId, string TestMaterialDescription)>();

        public readonly Dictionary<int, int> RawSubstaneId = new Dictionary<int, int>();
    }
}
