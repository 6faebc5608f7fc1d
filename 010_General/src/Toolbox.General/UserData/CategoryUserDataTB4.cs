/*
 * Holds the free-text fields a user fills in to describe and justify a chemical category, as a
 * binary-serializable user data object. Each property reads and writes one private field. The copy
 * constructor copies every property declared here, and the prediction user data types build on it
 * through their own copy constructors.
 */
using System;
using System.Runtime.Serialization;
using Toolbox.General.Objects.Qsars;


namespace Toolbox.General.UserData
{
  [Serializable]
  public class CategoryUserDataTB4 : Toolbox.General.Objects.Qsars.UserData
  {

    /// <summary>
    /// All text fields start as null.
    /// </summary>
    public CategoryUserDataTB4() { }

    /// <summary>
    /// A null source leaves every field null; otherwise all fourteen properties are copied. Only
    /// the properties declared in this class are copied; the body sets nothing inherited from
    /// UserData.
    /// </summary>
    public CategoryUserDataTB4(CategoryUserDataTB4 other)
    {
      if (other != null)
      {
        CategoryDefinition = other.CategoryDefinition;
        Hypothesis = other.Hypothesis;
        EndpointsCovered = other.EndpointsCovered;
        Purity = other.Purity;
        PhysicochemicalPropertiesJustification = other.PhysicochemicalPropertiesJustification;
        StructureSimilarityJustification = other.StructureSimilarityJustification;
        MechanisticSimilarityJustification = other.MechanisticSimilarityJustification;
        ExperimenatalDataJustification = other.ExperimenatalDataJustification;
        SummaryJustificationFreeText = other.SummaryJustificationFreeText;
        PhysicochemicalSimilarityComments = other.PhysicochemicalSimilarityComments;
        StructureSimilarityComments = other.StructureSimilarityComments;
        MechanisticSimilarityComments = other.MechanisticSimilarityComments;
        AdditionalEndpointsComments = other.AdditionalEndpointsComments;
        AdditionalComments = other.AdditionalComments;
      }
    }
    /// <summary>
    /// These fields are written to the binary stream by name, so renaming one breaks reading data
    /// stored earlier.
    /// </summary>
    private string _hypothesis;
    private string _categoryDefinition;
    private string _endpointsCovered;
    private string _purity;
    private string _physicochemicalPropertiesJustification;
    private string _structureSimilarityJustification;
    private string _mechanisticSimilarityJustification;
    private string _experimenatalDataJustification;
    private string _summaryJustificationFreeText;
    /// <summary>
    /// Marked optional so older binary streams without these five fields still deserialize; the
    /// fields are then left null.
    /// </summary>
    [OptionalField(VersionAdded = 2)] private string _physicochemicalSimilarityComments;
    [OptionalField(VersionAdded = 2)] private string _structureSimilarityComments;
    [OptionalField(VersionAdded = 2)] private string _mechanisticSimilarityComments;
    [OptionalField(VersionAdded = 2)] private string _additionalEndpointsComments;
    [OptionalField(VersionAdded = 2)] private string _additionalComments;

    public string Hypothesis
    {
      get => _hypothesis;
      set => _hypothesis = value;
    }

    public string CategoryDefinition
    {
      get => _categoryDefinition;
      set => _categoryDefinition = value;
    }

    public string EndpointsCovered
    {
      get => _endpointsCovered;
      set => _endpointsCovered = value;
    }
 
    public string Purity
    {
      get => _purity;
      set => _purity = value;
    }

    public string PhysicochemicalPropertiesJustification
    {
      get => _physicochemicalPropertiesJustification;
      set => _physicochemicalPropertiesJustification = value;
    }

    public string StructureSimilarityJustification
    {
      get => _structureSimilarityJustification;
      set => _structureSimilarityJustification = value;
    }

    public string MechanisticSimilarityJustification
    {
      get => _mechanisticSimilarityJustification;
      set => _mechanisticSimilarityJustification = value;
    }

    public string ExperimenatalDataJustification
    {
      get => _experimenatalDataJustification;
      set => _experimenatalDataJustification = value;
    }

    public string SummaryJustificationFreeText
    {
      get => _summaryJustificationFreeText;
      set => _summaryJustificationFreeText = value;
    }


    /// <summary>
    /// Reads null when the instance came from a stream that predates this field.
    /// </summary>
    public string PhysicochemicalSimilarityComments
    {
      get => _physicochemicalSimilarityComments;
      set => _physicochemicalSimilarityComments = value;
    }


    public string StructureSimilarityComments
    {
      get => _structureSimilarityComments;
      set => _structureSimilarityComments = value;
    }
    public string MechanisticSimilarityComments
    {
      get => _mechanisticSimilarityComments;
      set => _mechanisticSimilarityComments = value;
    }


    public string AdditionalEndpointsComments
    {
      get => _additionalEndpointsComments;
      set => _additionalEndpointsComments = value;
    }
    public string AdditionalComments
    {
      get => _additionalComments;
      set => _additionalComments = value;
    }

  }
}
