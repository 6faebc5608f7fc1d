/*
 * Converts source QA flags between enum values, integer weights and text. Free text is normalised
 * and then matched against a fixed table of spellings. Integer weights are cast back to the enum
 * and checked against its defined members. Each defined flag also maps to a readable description
 * and to a compact identifier without spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Tools;

namespace Toolbox.General.Substance.QA;

public static class SourceQaFlagHelpers
{
    /// <summary>
    /// Keys are lower-case and contain no spaces because ToSourceQaFlag normalises its input that
    /// way before the lookup. Several spellings share one flag: "distribute", "distributetoqa",
    /// "low" and "lowqa" all give Distribute.
    /// </summary>
    private static readonly Dictionary<string, SubstanceSourceQaFlag> StringFlags = new Dictionary<string, SubstanceSourceQaFlag>()
                                                                                    {
                                                                                        {"notdistribute", SubstanceSourceQaFlag.NotDistribute},
                                                                                        {"distribute", SubstanceSourceQaFlag.Distribute},
                                                                                        {"distributetoqa", SubstanceSourceQaFlag.Distribute},
                                                                                        {"high", SubstanceSourceQaFlag.High},
                                                                                        {"highqa", SubstanceSourceQaFlag.High},
                                                                                        {"low", SubstanceSourceQaFlag.Distribute},
                                                                                        {"lowqa", SubstanceSourceQaFlag.Distribute},
                                                                                    };

    private static Dictionary<SubstanceSourceQaFlag, string> _flags = new Dictionary<SubstanceSourceQaFlag, string>()
                                                                      {
                                                                          { SubstanceSourceQaFlag.NotDistribute, "Not Distribute" },
                                                                          { SubstanceSourceQaFlag.Distribute, "Distribute" },
                                                                          { SubstanceSourceQaFlag.High, "High" },
                                                                      };

    /// <summary>
    /// The weight is the enum's underlying integer, and FromWeight turns it back into a flag.
    /// </summary>
    public static int Weight(this SubstanceSourceQaFlag flag)
    {
        return (int)flag;
    }

    /// <summary>
    /// Casts the integer to the enum and then throws ArgumentException if the result is not one of
    /// the enum's defined members, because a C# cast on its own accepts any integer.
    /// </summary>
    public static void FromWeight(ref this SubstanceSourceQaFlag flag, int weight)
    {
        flag = (SubstanceSourceQaFlag)weight;

        if (!((SubstanceSourceQaFlag[])Enum.GetValues(typeof(SubstanceSourceQaFlag))).Contains(flag))
        {
            throw new ArgumentException();
        }
    }

    public static SubstanceSourceQaFlag ToSourceQaFlag(string flag)
    {
        // Only ordinary spaces are removed before lower-casing, so "High QA" becomes "highqa" and
        // maps to High. A null argument throws here, at the Replace call.
        var removedSpaces = flag.Replace(" ", string.Empty);
        // When the text is not found, TryGetValue leaves qaFlag at the enum's default (zero)
        // value, so unknown text returns that value instead of throwing.
        StringFlags.TryGetValue(removedSpaces.ToLower(), out var qaFlag);
        return qaFlag;
    }

    /// <summary>
    /// Returns a readable description for each defined flag; any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string ExplainSourceQA(this SubstanceSourceQaFlag flag)
    {
        switch (flag)
        {
            case SubstanceSourceQaFlag.None:
                return "None QA";

            case SubstanceSourceQaFlag.NotDistribute:
                return "Does not distribute to QA";

            case SubstanceSourceQaFlag.Distribute:
                return "Distribute to QA";

            case SubstanceSourceQaFlag.High:
                return "High quality source";

            default:
                throw new ArgumentOutOfRangeException(nameof(flag), flag, null);
        }
    }

    /// <summary>
    /// Uses the same switch as ExplainSourceQA but returns an identifier without spaces for each
    /// flag; undefined values throw in the same way.
    /// </summary>
    public static string LocalizeSourceQA(this SubstanceSourceQaFlag flag)
    {
        switch (flag)
        {
            case SubstanceSourceQaFlag.None:
                return "NoneQA";

            case SubstanceSourceQaFlag.NotDistribute:
                return "NotDistributeQA";

            case SubstanceSourceQaFlag.Distribute:
                return "DistributeQA";

            case SubstanceSourceQaFlag.High:
                return "HighQualitySource";

            default:
                throw new ArgumentOutOfRangeException(nameof(flag), flag, null);
        }
    }
}
