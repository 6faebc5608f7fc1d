namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// The policies (rights and restrictions) that apply to the user's work; the shell provides it
    /// </summary>
    public interface IToolboxPolicyService
    {
    }
}
