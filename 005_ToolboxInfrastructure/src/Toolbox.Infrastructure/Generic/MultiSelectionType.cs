/*
 * Holds string keys for two multi-selection styles, list and check; instances hold no state.
 */
namespace Toolbox.Infrastructure.Generic {
  public class MultiSelectionType {
    public const string List = "MultiSelection_List";
    public const string Check = "MultiSelection_Check";

    public MultiSelectionType() {
    }
  }
}
