/*
 * Describes an extra action on tree nodes: its plugin target and target object, caption, action id
 * and client module, system, single-user and child-node flags, and its conversion to
 * ExtraActionInfo.
 */
using Toolbox.General.ExtraAction;
using Toolbox.General.Plugin;
using System;

namespace Toolbox.General.EndpointTree
{
    public interface ITreeNodeExtraActionInfo
    {
        ExtraActionInfo ToExtraActionInfo();
        ToolboxPluginBindingTarget Target { get; }
        Guid TargetObject { get; }
        bool OnlySingleUser { get; }
        string ClientModule { get; }
        string Caption { get; }
        Guid ActionId { get; }
        bool SystemAction { get; }
        bool ApplyOnChildNodes { get; }
        string ActionQualifier { get; }
    }
}
