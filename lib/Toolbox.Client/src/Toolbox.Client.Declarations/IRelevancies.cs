using System;
using System.Collections.Generic;
using Toolbox.General.EndpointTree;
using Toolbox.General.Relevancy;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The relevancy of toolbox objects for endpoints.
    /// </summary>
    public interface IRelevancies
    {
        /// <summary>
        /// The relevancies of the objects with the given guids for the designation, by object guid.
        /// </summary>
        IReadOnlyDictionary<Guid, DesignationRelevancy> GetRelevancies(IDesignation designation, IEnumerable<Guid> objectGuids);
    }
}
