namespace Toolbox.General.Metadata
{
	public class ExportQualifier : System.Attribute
	{
		public ExportQualifier() { }
	}
}
