/*
 * Helpers for toolbox objects: formatting an object's text options, building a readable identity
 * string, and listing the interface types that count as toolbox objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Toolbox.Declarations;
using Toolbox.General.Objects;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Metabolism;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Profiling;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Source;
using RENDALOR.Toolbox.Server.Declarations.Interfaces;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public static class ToolboxObjectHelper
    {
        public static IReadOnlyList<string> GetTextOptions(IToolboxObjectId objectId, string theOptions, IToolboxTask task)
        {
            // Null means no options in every case: blank input, an object that is not tunable, or
            // a formatter result that is null or empty.
            if (string.IsNullOrWhiteSpace(theOptions)) return null;
            var tbObject = task.ObjectSource.GetObject<IToolboxObject>(objectId.Guid, theOptions);
            if (!(tbObject is ITunableObject tbTunableObject)) return null;
            var result = tbTunableObject.FormatOptions(theOptions);
            if (result == null || !result.Any()) return null;
            return result;
        }

        public static string ToolboxObjectToString(this IToolboxObjectId tbObjId)
        {
            // Gives the runtime type name, then Caption in quotes, then the Guid, separated by
            // semicolons.
            return $@"{tbObjId.GetType()}; Caption=""{tbObjId.Caption}""; Guid={tbObjId.Guid}";
        }
        public static string ToolboxObjectToString(this IToolboxObject tbObject)
        {
            // The cast makes overload resolution pick the IToolboxObjectId version instead of
            // calling this method again.
            return ToolboxObjectToString(tbObject as IToolboxObjectId);
        }
        public static string ToolboxObjectToString(this IToolboxObjectInfo tbObjInfo)
        {
            return ToolboxObjectToString(tbObjInfo as IToolboxObjectId);
        }


        /// <summary>
        /// Seven interface types, from calculators to sources.
        /// </summary>
        public static readonly Type[] ToolboxObjectTypes = new[]
        {
            typeof(IToolboxCalculator),
            typeof(IToolboxProfiler),
            typeof(IToolboxMetaboliser),
            typeof(IToolboxQsar),
            typeof(IToolboxGhostObject),
            typeof(IChemListHelper),
            typeof(IToolboxSource)
        };


    }
}
