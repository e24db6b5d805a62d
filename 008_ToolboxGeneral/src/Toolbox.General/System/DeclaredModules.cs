/*
 * Lists the types in this library that carry attribute T or an attribute derived from it, such as
 * the client and server module attributes.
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
            // The executing assembly is the one containing this code, so only its types are
            // searched.
            var server = Assembly.GetExecutingAssembly().GetTypes();
            var declaredModules = server.Where(type => type.GetCustomAttributes<T>().Any());
            // The result is always a materialized list, empty when no type matches.
            if (!declaredModules.Any())
                return new List<Type>();
            var modules = from type in declaredModules select type;
            return modules.ToList();
        }
    }
}
