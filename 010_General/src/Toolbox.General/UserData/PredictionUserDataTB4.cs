/*
 * Adds the fields shared by all prediction reports to the category user data and requires each
 * concrete type to clone itself. The copy constructor first lets the category constructor copy its
 * fields, then copies the seven prediction fields.
 */
using System;


namespace Toolbox.General.UserData
{
  [Serializable]
  public abstract class PredictionUserDataTB4 : CategoryUserDataTB4, ICloneable
  {
    
    /// <summary>
    /// Each subclass returns a new instance of its own type through its copy constructor, so the
    /// clone keeps the subclass type.
    /// </summary>
    public abstract object Clone();
    protected PredictionUserDataTB4() { }

    protected PredictionUserDataTB4(PredictionUserDataTB4 other) : base(other)
    {
      if (other != null)
      {
        _author = other.Author;
        _contactDetails = other.ContactDetails;
        _summary = other.Summary;
        _mechanisticInterpretation = other.MechanisticInterpretation;
        _adequacyOfPrediction = other.AdequacyOfPrediction;
        _dataEliminationJustification = other.DataEliminationJustification;
        _reportedChemicalsCount = other.ReportedChemicalsCount;
      }
    }

    private string _author;
    private string _contactDetails;
    private string _summary;
    private string _mechanisticInterpretation;
    private string _adequacyOfPrediction;
    private string _dataEliminationJustification;
    /// <summary>
    /// Stays 0 unless it is set or copied.
    /// </summary>
    private int _reportedChemicalsCount;

    public string Author
    {
      get => _author;
      set => _author = value;
    }

    public string ContactDetails
    {
      get => _contactDetails;
      set => _contactDetails = value;
    }

    public string Summary
    {
      get => _summary;
      set => _summary = value;
    }

    public string MechanisticInterpretation
    {
      get => _mechanisticInterpretation;
      set => _mechanisticInterpretation = value;  
    }

    public string AdequacyOfPrediction
    {
      get => _adequacyOfPrediction;
      set => _adequacyOfPrediction = value;
    }

    public string DataEliminationJustification
    {
      get => _dataEliminationJustification;
      set => _dataEliminationJustification = value;
    }

    public int ReportedChemicalsCount
    {
      get => _reportedChemicalsCount;
      set => _reportedChemicalsCount = value;
    }

  }
}
