/*
 * Extension that maps a TestMaterialEquality to display text, with Unknown shown as "Undefined".
 */
using System;

namespace Toolbox.General.Data
{
  public static class TestMaterialEqualityString
  {
    public static string ToText(this TestMaterialEquality tmEquality)
    {
      switch(tmEquality)
      {
        case TestMaterialEquality.Unknown:
          return "Undefined";
        case TestMaterialEquality.Equal:
          return "Equal";
        case TestMaterialEquality.Different:
          return "Different";
        default:
          // Any value outside the three handled members throws instead of returning text.
          throw new ArgumentOutOfRangeException("tmEquality", tmEquality, null);
      }
    }
  }
}
