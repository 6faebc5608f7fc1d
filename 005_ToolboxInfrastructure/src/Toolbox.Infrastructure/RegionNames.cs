/*
 * String names of the shell's UI regions: ribbon, left panel, main data matrix, gap filling,
 * progress panel and status bar. Each value equals its constant's name.
 */
namespace Toolbox.Infrastructure
{
	public static class RegionNames
	{
		public const string ToolboxRibbonRegion = "ToolboxRibbonRegion";

		public const string ToolboxLeftPanelRegion = "ToolboxLeftPanelRegion";

		public const string ToolboxMainDataMatrixRegion = "ToolboxMainDataMatrixRegion";

		public const string ToolboxDataGapFillingRegion = "ToolboxDataGapFillingRegion";

        public const string ToolboxProgressPanelRegion = "ToolboxProgressPanelRegion";

        public const string ToolboxStatusBarRegion = "ToolboxStatusBarRegion";
	}
}
