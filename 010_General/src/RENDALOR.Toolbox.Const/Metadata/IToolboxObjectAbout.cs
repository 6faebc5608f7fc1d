/*
 * Read-only descriptive text about an object: description, donator, disclaimer, authors and URL.
 */
namespace RENDALOR.Toolbox.Const.Metadata
{
    public interface IToolboxObjectAbout
    {
        string Description { get; }
        string Donator { get; }
        string Disclaimer { get; }
        string Authors { get; }
        string URL { get; }
    }
}
