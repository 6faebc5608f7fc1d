/*
 * Pairs any object with a display name and a highlight flag, all set by the constructor and still
 * writable.
 */
namespace Toolbox.Infrastructure.Generic {
	public class HighlightedItemModel {

		public HighlightedItemModel(object obj, string name, bool isHighlighted) {
			Name = name;
			IsHighlighted = isHighlighted;
			Obj = obj;
		}

		public string Name { get; set; }
		public bool IsHighlighted { get; set; }
		public object Obj { get; set; }
	}
}
