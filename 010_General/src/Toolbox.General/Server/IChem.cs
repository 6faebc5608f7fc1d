/*
 * Minimal chemical handle identified only by a Guid.
 */
using Toolbox.Docking.Api.Objects;
using System;

namespace Toolbox.General.Server
{
    public interface IChem
    {
        Guid Id { get; }
    }
}
