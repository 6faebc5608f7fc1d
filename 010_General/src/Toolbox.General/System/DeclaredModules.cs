/*
 * Lists the types in the assembly containing this code that carry attribute T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Toolbox.General.Attributes;

namespace Toolbox.General.System
{
    public static class DeclaredModules
    {
        public static IEnumerable<Type> GetDeclaredModules<T>() where T : ToolboxModuleAttribute
        {
            // GetTypes runs once here, but the Where filter is lazy and runs again for Any and for
            // ToList.
            IEnumerable<Type> types = Assembly.GetExecutingAssembly().GetTypes().Where(type => type.GetCustomAttributes<T>().Any());

            // Both branches return a new list, never null.
            if (types.Any())
            {
                return types.Select(x => x).ToList();
            }

            return new List<Type>();
        }
    }
}
