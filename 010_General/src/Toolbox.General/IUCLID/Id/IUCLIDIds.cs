/*
 * Collects an object's IUCLID id paths in the order they are added. Nothing filters duplicates or
 * nulls, and IUCLIDId enumerates the live list.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.IUCLID.Id
{
    /// <summary>The IUCLID ids of an object.</summary>
    [Serializable]
    public class IUCLIDIds : IIUCLIDIds
    {
        private readonly List<IIUCLIDIdPath> _ids = new List<IIUCLIDIdPath>();

        public IEnumerable<IIUCLIDIdPath> IUCLIDId => _ids;

        public void AddIUCLIDId(IIUCLIDIdPath id)
        {
            _ids.Add(id);
        }
    }
}
