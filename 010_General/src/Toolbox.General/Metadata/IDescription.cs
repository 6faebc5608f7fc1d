/*
 * Description of a designation, made of string metadata and value metadata dictionaries keyed by
 * name, with combined views of all metadata and names plus a count. Set-style calls intersect with
 * another description or compute coverage, and predicates test emptiness, covering, satisfaction
 * and containment.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.Metadata
{
    public interface IDescription : IEquatable<IDescription>
    {
        IReadOnlyDictionary<string, IStringMetaData> StringDescription { get; }
        IReadOnlyDictionary<string, IDataMetaData> ValueDescription { get; }
        IEnumerable<IMetaData> AllMetaData { get; }
        int MetaDataCount { get; }
        IEnumerable<string> AllNames { get; }
        bool IsEmpty();
        IDescription Intersect(IDescription other);
        IDescription Coverage(IDescription other);
        bool Covers(IDescription other);
        bool Satisfied(IDescription other);
        bool Contains(IDescription other);
    }
}
