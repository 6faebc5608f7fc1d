/*
 * Prediction user data with no fields of its own; copying and cloning keep the shared prediction
 * and category fields.
 */
using System;

namespace Toolbox.General.UserData
{
  [Serializable]
  public class ImoaPredictionUserDataTB4 : PredictionUserDataTB4
  {
    public ImoaPredictionUserDataTB4()
    {
    }

    public ImoaPredictionUserDataTB4(PredictionUserDataTB4 other) : base(other)
    {
    }

    public override object Clone()
    {
      return new ImoaPredictionUserDataTB4(this);
    }

  }
}
