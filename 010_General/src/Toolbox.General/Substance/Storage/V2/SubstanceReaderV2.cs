/*
 * Version 2 substance reader that passes each element of the JSON "compositions" array to
 * ReadComposition, flagging only the first element. If the array is missing or unreadable, this
 * step is skipped.
 */
using System;
using System.Linq;
using RENDALOR.Tools.IDNumbers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.Data;
using Toolbox.General.Substance.Id;

namespace Toolbox.General.Substance.Storage.V2;

public class SubstanceReaderV2 : SubstanceReader
{
    public override int Version { get; } = 2;

    protected override void ReadCompositions(JObject obj, InputSubstance substance)
    {
        var compositionsResult = ReadValue<JArray>(obj, "compositions");

        if (compositionsResult.IsOk)
        {
            for (int i = 0; i < compositionsResult.Result.Count; i++)
            {
                // An element that is not a JSON object reaches ReadComposition as null.
                var compotitionObj = compositionsResult.Result.ElementAt(i) as JObject;
                ReadComposition(compotitionObj, substance, i == 0);
            }
        }
    }
}
