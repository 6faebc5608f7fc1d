/*
 * Prediction user data that adds no fields; copying and cloning carry over the shared prediction
 * and category fields.
 */
using System;


namespace Toolbox.General.UserData
{
  [Serializable]
  public class SmoaPredictionUserDataTB4 : PredictionUserDataTB4
  {
    public SmoaPredictionUserDataTB4()
    {
    }

    public SmoaPredictionUserDataTB4(PredictionUserDataTB4 other) : base(other)
    {
    }

    public override object Clone()
    {
      return new SmoaPredictionUserDataTB4(this);
    }
  }
}
