/*
 * Joins path segments with a delimiter, '#' unless another is given.
 */
using System.Collections.Generic;

namespace Toolbox.General.EndpointTree;

public static class RigidPathToString
{
    public static string ToDelimitedString(this IReadOnlyList<string> path, char delimiter = '#') =>
        string.Join(delimiter, path);
}
