/*
 * Declares ExportQualifier, an attribute class with no members of its own.
 */
namespace Toolbox.General.Metadata
{
	public class ExportQualifier : global::System.Attribute
	{
		public ExportQualifier() { }
	}
}
