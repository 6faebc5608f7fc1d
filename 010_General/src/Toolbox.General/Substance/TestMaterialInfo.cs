using System.Collections.Generic;

namespace Toolbox.General.Substance
{
  /// <summary>
  /// Infor about test material used in the measurement
  /// </summary>
  [global::System.Serializable]
  public class TestMaterialInfo
  {
    /// <summary>
    /// Pairs a test material with the ids of the data points measured on it. The list is kept as
    /// given, not copied.
    /// </summary>
    public InputSubstance Material { get; private set; }
    public List<int> DataIds { get; private set; }

    public TestMaterialInfo(InputSubstance material, List<int> dataIds)
    {
      this.Material = material;
      this.DataIds = dataIds;
    }
  }
}
