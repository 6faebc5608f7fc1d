/*
 * Asynchronously extracts images of a gap-filling state list, grouped by view type, each group
 * mapping a string key to an in-memory stream.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Generic
{
    public interface IGapFillingExportService
    {
        Task<Dictionary<EnGfStateViewTypes, Dictionary<string, System.IO.MemoryStream>>> ExtractImages(IGapFillingStateList list);
    }
}
