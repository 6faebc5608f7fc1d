/*
 * Offers three sequences of QSAR object infos, named all, relevant and below; argument-less events
 * signal when the relevant or below sequences change, so consumers re-read them.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace Toolbox.Infrastructure.Declarations
{
    public interface IQsarListCollection
    {
        IEnumerable<QsarToolboxObjectInfo> AllQsars { get; }
        IEnumerable<QsarToolboxObjectInfo> RelevantQsars { get; }
        IEnumerable<QsarToolboxObjectInfo> BelowQsars { get; }

        event Action RelevantQsarsChanged;
        event Action BelowQsarsChanged;
    }
}
