namespace Toolbox.Client.Declarations
{
    public enum QueryToolMode
    {
    }
}
