using System;
using System.Collections.Generic;
using System.IO;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting
{
    /// <summary>
    /// The images of the gap-filling views of each prediction of a report: prediction id -> view -> image name -> image.
    /// </summary>
    [Serializable]
    public class PredictionImagesDictionary : Dictionary<int, Dictionary<EnGfStateViewTypes, Dictionary<string, MemoryStream>>>
    {
    }
}
