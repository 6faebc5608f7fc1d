/*
 * Prediction user data with no fields of its own; copying and cloning carry over the shared
 * prediction and category fields.
 */
using System;


namespace Toolbox.General.UserData
{
  [Serializable]
  public class RAPredictionUserDataTB4 : PredictionUserDataTB4
  {



    public RAPredictionUserDataTB4()
    {
    }

    public RAPredictionUserDataTB4(PredictionUserDataTB4 other) : base(other)
    {
    }

    public override object Clone()
    {
      return new RAPredictionUserDataTB4(this);
    }

  }
}
