/*
 * Declares one read-only Guid property, Hash, for implementing types to supply.
 */
using System;
namespace Toolbox.General.Substance
{
    public interface ISubstanceIdentity
    {
        Guid Hash { get; }
    }
}
