using Toolbox.Client.Declarations.Interfaces;

namespace Toolbox.Client.Declarations.Results
{
    public class ExplainResult : IExplainResult
    {
    }
}
