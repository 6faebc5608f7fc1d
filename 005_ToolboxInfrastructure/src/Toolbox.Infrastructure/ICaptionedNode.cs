/*
 * Contract for a node with a caption, an optional column index and a settable mapped flag.
 */
namespace Toolbox.Infrastructure
{
    public interface ICaptionedNode
    {
        string Caption { get; }
        bool IsMapped { get; set; }
        int? ColumnIndex { get; }
    }
}
