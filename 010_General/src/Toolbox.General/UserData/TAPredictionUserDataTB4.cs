/*
 * Prediction user data without fields of its own; copies and clones carry the shared prediction
 * and category fields.
 */
using System;


namespace Toolbox.General.UserData
{
  [Serializable]
  public class TAPredictionUserDataTB4 : PredictionUserDataTB4
  {
    public TAPredictionUserDataTB4()
    {
    }

    public TAPredictionUserDataTB4(PredictionUserDataTB4 other) : base(other)
    {
    }

    public override object Clone()
    {
      return new TAPredictionUserDataTB4(this);
    }
  }
}
