using System;

namespace Toolbox.General.Objects
{
    /// <summary>Identifies a Toolbox object.</summary>
    public interface IToolboxObjectId
    {
        Guid Guid { get; }
    }
}
