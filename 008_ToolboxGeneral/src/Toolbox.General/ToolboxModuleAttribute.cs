/*
 * Provides attributes for plugin discovery. An abstract interface attribute states whether
 * implementations are required and whether several are allowed, and it checks a found count
 * against those rules. An assembly attribute marks a plugin container and carries a global-service
 * flag.
 */
using System;

namespace Toolbox.General.Attributes
{
    /// <summary>
    /// Base class for marking plugin interfaces
    /// 
    /// It defines whether the plugin is required and how many implementations are allowed or mandatory.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public abstract class ToolboxModuleAttribute : Attribute
    {
        protected ToolboxModuleAttribute(bool required, bool allowMultipleImlementations, string moduleName)
        {
            this.Required = required;
            this.AllowMultipleImlementations = allowMultipleImlementations;
            this.ModuleName = moduleName;
        }

        public string ExpectedImplementations => this.LogicToString();

        public string ModuleName { get; private set; }

        public bool Required { get; private set; }

        public bool AllowMultipleImlementations { get; private set; }

        /// <summary>
        /// The rules work as follows: required and multiple needs at least 1; required and single
        /// needs exactly 1; optional and multiple accepts any count; optional and single accepts 0
        /// or 1. For example, optional and single with 2 found gives false.
        /// </summary>
        public bool Satisfies(int foundImplementations)
        {
            if (this.Required)
                return AllowMultipleImlementations ? foundImplementations >= 1 : foundImplementations == 1;
            else
            {
                if (foundImplementations == 0) return true;
                else if (this.AllowMultipleImlementations || foundImplementations == 1) return true;
                else return false;
            }
        }

        /// <summary>
        /// Supplies the text for ExpectedImplementations. The optional-with-multiple case returns
        /// an empty string, and the other strings are returned with their spacing as written.
        /// </summary>
        private string LogicToString()
        {
            if (this.Required && AllowMultipleImlementations) return " at least one";
            else if (this.Required && !AllowMultipleImlementations) return " exact one ";
            else if (!this.Required && !AllowMultipleImlementations) return "  one or any ";
            else return "";
        }
    }

    /// <summary>
    /// Marks the Rendalor implementation of the plugin container
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ToolboxPluginAttribute : Attribute
    {
        public bool IsGlobalService;

        public ToolboxPluginAttribute(bool isGlobalService = false)
        {
            IsGlobalService = isGlobalService;
        }
    }
}
