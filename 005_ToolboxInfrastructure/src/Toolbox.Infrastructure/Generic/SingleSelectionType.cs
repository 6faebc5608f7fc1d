/*
 * Holds string keys for three single-selection styles: list, combo and radio. Instances hold no
 * state.
 */
namespace Toolbox.Infrastructure.Generic {
  public class SingleSelectionType {
    public const string List = "SingleSelection_List";
    public const string Combo = "SingleSelection_Combo";
    public const string Radio = "SingleSelection_Radio";

    public SingleSelectionType() {

    }
  }
}
