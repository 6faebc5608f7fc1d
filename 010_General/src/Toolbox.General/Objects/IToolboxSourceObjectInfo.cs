/*
 * Data source object info: a QA flag and source type, an IUCLID link, data filter and update date,
 * and a read-only list of sub-source names.
 */
using Toolbox.General.Substance.QA;
using System;
using System.Collections.Generic;
using Toolbox.Declarations;

namespace Toolbox.General.Objects
{
    public interface IToolboxSourceObjectInfo : IToolboxObjectInfo
    {
        SubstanceSourceQaFlag QaFlag { get; }
        SubstanceSourceType SourceType { get; }
        string IUCLIDLink { get; }
        string IUCLIDDataFilter { get; }
        DateTime IUCLIDUpdateDate { get; }
        IReadOnlyList<string> SubSources { get; }
    }
}
