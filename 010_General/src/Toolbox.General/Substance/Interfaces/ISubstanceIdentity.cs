using System;
using Toolbox.General.IDType;
namespace Toolbox.General.Substance
{
    public interface ISubstanceIdentity
    {
        Guid Hash { get; }
    }
}
