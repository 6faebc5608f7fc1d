/*
 * String metadata holding several values in a read-only list.
 */
using System.Collections.Generic;

namespace Toolbox.General.Metadata
{
    public interface IMultiValueStringMetaData : IStringMetaData
    {
        IReadOnlyList<string> Values { get; }
    }
}
