/*
 * Converts action target flags between the docking API enum and the plugin domain enum, copying
 * the ChemEntry and ToolboxObject bits one by one. Conversion to the domain type rejects any other
 * API bit, while conversion back keeps only those two bits.
 */
using System;
using Toolbox.Docking.Api.ExtraActions;

namespace Toolbox.General.Plugin
{
    public static class ExtraActionTargetHelper
    {
        public static ToolboxPluginBindingTarget ToDomainBindingTarget(this TbExtraActionTarget actionTarget)
        {
            //create action target container
            var domainBindingTarget = ToolboxPluginBindingTarget.NonSpecific;

            //chemEntry supported?
            if (actionTarget.HasFlag(TbExtraActionTarget.ChemEntry))
                domainBindingTarget |= ToolboxPluginBindingTarget.ChemEntry;
            //toolbox object supported?
            if (actionTarget.HasFlag(TbExtraActionTarget.ToolboxObject))
                domainBindingTarget |= ToolboxPluginBindingTarget.ToolboxObject;

            //this line checks that only 2 target are  used
            if ((actionTarget | (TbExtraActionTarget.ChemEntry | TbExtraActionTarget.ToolboxObject)) != (TbExtraActionTarget.ChemEntry | TbExtraActionTarget.ToolboxObject))
                throw new ArgumentOutOfRangeException(nameof(actionTarget), actionTarget, null);

            // Reached only when the input has no bits other than ChemEntry and ToolboxObject. For
            // example, both bits in gives both domain flags out, while any extra bit throws
            // ArgumentOutOfRangeException after the result has been built.
            return domainBindingTarget;
        }

        public static TbExtraActionTarget ToApiBindingTarget(this ToolboxPluginBindingTarget actionTarget)
        {
            TbExtraActionTarget apiBindingTarget = TbExtraActionTarget.NonSpecific;

            //chemEntry supported?
            if(actionTarget.HasFlag(ToolboxPluginBindingTarget.ChemEntry))
                apiBindingTarget |= TbExtraActionTarget.ChemEntry;
            //toolbox object supported?
            if(actionTarget.HasFlag(ToolboxPluginBindingTarget.ToolboxObject))
                apiBindingTarget |= TbExtraActionTarget.ToolboxObject;

            // Other domain bits are dropped without an error, unlike the opposite conversion.
            return apiBindingTarget;
        }
    }
}
