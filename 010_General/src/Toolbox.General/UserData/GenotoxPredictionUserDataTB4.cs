/*
 * Prediction user data with one extra text field for strain information, which is copied and
 * cloned along with the shared fields.
 */
using System;

namespace Toolbox.General.UserData
{
  [Serializable]
  public class GenotoxPredictionUserDataTB4 : PredictionUserDataTB4
  {
    public GenotoxPredictionUserDataTB4()
    {
    }

    public GenotoxPredictionUserDataTB4(PredictionUserDataTB4 other) : base(other)
    {
      // Only a Genotox source supplies strain comments; from any other prediction type, the field
      // keeps its empty-string default.
      if (other != null && other is GenotoxPredictionUserDataTB4)
      {
        StrainInformationComments = (other as GenotoxPredictionUserDataTB4).StrainInformationComments;
      }
    }

    private string _strainInformationComments = "";

    public string StrainInformationComments
    {
      get => _strainInformationComments;
      set => _strainInformationComments = value;
    }

    public override object Clone()
    {
      return new GenotoxPredictionUserDataTB4(this);
    }

  }
}
