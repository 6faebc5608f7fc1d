/*
 * Prediction user data with the extra free-text sections of a Qsar prediction report, kept as
 * public string fields grouped by report section. Copying fills these fields only from another
 * Qsar instance.
 */
using System;


namespace Toolbox.General.UserData
{
  [Serializable]
  public class QsarPredictionUserDataTB4 : PredictionUserDataTB4
  {
    public QsarPredictionUserDataTB4() { }

    /// <summary>
    /// The base constructor copies the shared fields first. The sections below are copied only when
    /// the source is a QsarPredictionUserDataTB4; otherwise they keep their empty-string
    /// initializers, which run before any constructor body.
    /// </summary>
    public QsarPredictionUserDataTB4(PredictionUserDataTB4 other) : base(other)
    {
      var userData = other as QsarPredictionUserDataTB4;
      if (userData != null)
      {
        Qprf_ModelDetails_ModelAvailability = userData.Qprf_ModelDetails_ModelAvailability;
        Qprf_ModelDetails_Comments = userData.Qprf_ModelDetails_Comments;
        Qprf_PredictionDetails_Comment = userData.Qprf_PredictionDetails_Comment;
        Qprf_Input_Structure_Comments = userData.Qprf_Input_Structure_Comments;
        Qprf_Input_Descriptors_Comments = userData.Qprf_Input_Descriptors_Comments;
        Qprf_Input_ModelSettings_Comments = userData.Qprf_Input_ModelSettings_Comments;
        Qprf_ApplicabilityDomain_Justification = userData.Qprf_ApplicabilityDomain_Justification;
        Qprf_ApplicabilityDomain_Comments = userData.Qprf_ApplicabilityDomain_Comments;
        Qprf_Reliability_Performance = userData.Qprf_Reliability_Performance;
        Qprf_Reliability_Additional = userData.Qprf_Reliability_Additional;
        Qprf_Reliability_Consideration = userData.Qprf_Reliability_Consideration;
        Qprf_Reliability_Comments = userData.Qprf_Reliability_Comments;
        Qprf_Reliability_Conclusion = userData.Qprf_Reliability_Conclusion;
        Qprf_PurposeOfUse_RegulatoryPurpose = userData.Qprf_PurposeOfUse_RegulatoryPurpose;
        Qprf_PurposeOfUse_RegulatoryInterpretation = userData.Qprf_PurposeOfUse_RegulatoryInterpretation;
        Qprf_PurposeOfUse_Uncertainty = userData.Qprf_PurposeOfUse_Uncertainty;
        Qprf_PurposeOfUse_Conclusion = userData.Qprf_PurposeOfUse_Conclusion;
      }
    }

    // Qprf ModelDetails
    public string Qprf_ModelDetails_ModelAvailability = "";
    /// <summary>
    /// Every field in this class starts as an empty string and is copied in the copy constructor,
    /// so a new field needs a line there too or clones will lose its value.
    /// </summary>
    public string Qprf_ModelDetails_Comments = "";

    // Qprf PredictionDetails
    public string Qprf_PredictionDetails_Comment = "";

    // Qprf Input
    public string Qprf_Input_Structure_Comments = "";
    public string Qprf_Input_Descriptors_Comments = "";
    public string Qprf_Input_ModelSettings_Comments = "";

    // Qprf 3.4.1 ApplicabilityDomain
    public string Qprf_ApplicabilityDomain_Justification = "";
    public string Qprf_ApplicabilityDomain_Comments = "";

    // Qprf 3.4.2 Reliability and 3.4.3 Adequacy
    public string Qprf_Reliability_Performance = "";
    public string Qprf_Reliability_Additional = "";
    public string Qprf_Reliability_Consideration = "";
    public string Qprf_Reliability_Comments = "";
    public string Qprf_Reliability_Conclusion = "";
    
    // Qprf Purpose of Use
    public string Qprf_PurposeOfUse_RegulatoryPurpose = "";
    public string Qprf_PurposeOfUse_RegulatoryInterpretation = "";
    public string Qprf_PurposeOfUse_Uncertainty = "";
    public string Qprf_PurposeOfUse_Conclusion = "";

    /// <summary>
    /// Produces a full copy through the copy constructor, including the base category and
    /// prediction fields.
    /// </summary>
    public override object Clone()
    {
      return new QsarPredictionUserDataTB4(this);
    }

  }
}
