/*
 * Queries tied to a structure: metabolites by metaboliser, profiler categories with an options
 * string, and a scalar value for a parameter. Each query has two overloads, one taking a string
 * and one taking a typed id or object.
 */
using System;
using System.Collections.Generic;
using Toolbox.Client.Declarations;
using Toolbox.General.Data;
using Toolbox.General.Objects;

namespace Toolbox.Infrastructure.Declarations
{
    public interface IStructureInfoQuery
    {
        Client.Declarations.IChemicalList GetMetabolites(IMetabolismToolboxObjectInfo metaboliserId);

        IChemicalList GetMetabolites(string metaboliser);

        IList<string> GetCategories(Guid profilerId, string options);

        IList<string> GetCategories(string profilerName, string options);

        ScalarData CalculateValue(string parameter);

        ScalarData CalculateValue(Guid parameter);
    }
}
