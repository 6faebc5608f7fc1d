/*
 * Holds optional settings for showing a dialog; Width and Height are nullable so they can stay
 * unset, and CanResize starts true.
 */
namespace Toolbox.Infrastructure.Generic {
	public class DialogOptions {
		public double? Width { get; set; }
		public double? Height { get; set; }
		public bool CanResize { get; set; }
		public string TitleSuffix { get; set; }
		public object Data { get; set; }
		public string UpperCaption { get; set; }
		public string LowerCaption { get; set; }
		public object Owner { get; set; }

		public DialogOptions() {
			CanResize = true;
		}
	}
}
