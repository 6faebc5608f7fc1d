/*
 * Two attributes describe how types are treated as modules and plugins. ToolboxModuleAttribute is
 * abstract, so a subclass is what gets put on an interface. It states whether implementations are
 * required and whether several may exist, and Satisfies checks a found count against that rule.
 * ToolboxPluginAttribute marks classes and carries a global-service flag.
 */
using System;

namespace Toolbox.General.Attributes
{
   [AttributeUsage(AttributeTargets.Interface)]
    public abstract class ToolboxModuleAttribute:Attribute
    {
        protected ToolboxModuleAttribute(bool required,bool allowMultipleImlementations, string moduleName)
        {
            Required = required;
            AllowMultipleImlementations = allowMultipleImlementations;
            ModuleName = moduleName;
        }

        public string ExpectedImplementations
        {
            get
            {
                
                // Describes in words the same rule Satisfies applies; the optional-and-multiple
                // combination has no text.
                return LogicToString();
            }
        }

        public string ModuleName { get; private set; }

        public bool Required { get; private set; }

        public bool AllowMultipleImlementations { get; private set; }

        /// <summary>
        /// Required and single needs exactly 1; required and multiple needs 1 or more; optional and
        /// single accepts 0 or 1, so 2 fails; optional and multiple accepts any count.
        /// </summary>
        public bool Satisfies(int foundImplementations)
        {
            if (Required)
            {
                if (!AllowMultipleImlementations) return foundImplementations == 1;
                return foundImplementations >= 1;
            }
            if (foundImplementations == 0) return true;
            if (!AllowMultipleImlementations && foundImplementations == 1) return true;
            return AllowMultipleImlementations;
        }

        string LogicToString()
        {
            if (Required && AllowMultipleImlementations) return " at least one";
            if (Required && !AllowMultipleImlementations) return " exact one ";
            if (!Required && !AllowMultipleImlementations) return  "  one or any ";
            return "";
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ToolboxPluginAttribute:Attribute
    {
        public bool IsGlobalService;

        /// <summary>
        /// The flag defaults to false, so a bare [ToolboxPlugin] marks a class that is not a global
        /// service.
        /// </summary>
        public ToolboxPluginAttribute(bool isGlobalService = false)
        {
            IsGlobalService = isGlobalService;
        }
    }
    
}
