namespace RENDALOR.Controls.Options.ObjectAbout
{
    /// <summary>
    /// The "about" fields (name, authors, description, ...) entered for an object.
    /// </summary>
    public interface IAboutFields
    {
    }
}
