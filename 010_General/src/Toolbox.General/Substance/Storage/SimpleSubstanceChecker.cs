/*
 * Guesses, without parsing, whether text is a stored substance document: it must start and end
 * with braces and contain the words version and substance anywhere.
 */
using System;

namespace Toolbox.General.Substance.Storage
{
  public class SimpleSubstanceChecker : ISimpleSubstanceChecker
  {
    public bool IsSubstance(string json)
    {
      if (string.IsNullOrEmpty(json))
      {
        return false;
      }

      return json.StartsWith("{") && json.EndsWith("}")
                                 && json.IndexOf("version") > -1 && json.IndexOf("substance") > -1;
    }
  }
}
