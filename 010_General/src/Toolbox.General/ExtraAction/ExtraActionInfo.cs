/*
 * Describes an extra action attached to one target object in a form the data contract serializer
 * can carry. It converts to and from the docking API's TbExtraActionDefinition, mapping the
 * binding target in both directions through ExtraActionTargetHelper. Values sit in data-member
 * fields behind getters, so after construction only ActionGuid can change.
 */
using System;
using System.Runtime.Serialization;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.General.Metadata;
using Toolbox.General.Plugin;

namespace Toolbox.General.ExtraAction
{
    [DataContract]
    public class ExtraActionInfo
    {
        /// <summary>
        /// Building from an API definition sets OnlySingleUser and SystemAction to false and the
        /// qualifier to null, because the definition supplies only a caption, guid, target and
        /// client module.
        /// </summary>
        public ExtraActionInfo(Guid objectId, TbExtraActionDefinition actionDefinition)
            : this(objectId, actionDefinition.Caption, actionDefinition.Guid, ExtraActionTargetHelper.ToDomainBindingTarget(actionDefinition.Target), false, actionDefinition.ClientModule, false, null)
        {
        }
        /// <summary>
        /// The reverse conversion keeps only the caption, guid, target and client module.
        /// TargetObject, OnlySingleUser, SystemAction and ActionQualifier do not survive, so a
        /// round trip resets both flags to false.
        /// </summary>
        public TbExtraActionDefinition GetApiActionDefinition()
        {
            return new TbExtraActionDefinition(Caption, ActionGuid, ExtraActionTargetHelper.ToApiBindingTarget(Target), ClientModule);
        }
        public ExtraActionInfo(Guid targetObject, string caption, Guid actionGuid, ToolboxPluginBindingTarget target, bool onlySingleUser, 
            string clientModule, bool systemAction, string actionQualifier)
        {
            TargetObject = targetObject;
            OnlySingleUser = onlySingleUser;
            _caption = caption;
            _actionGuid = actionGuid;
            _target = target;
            _systemAction = systemAction;
            _clientModule = clientModule;
            _actionQualifier = actionQualifier;
        }

        /// <summary>
        /// Leaves every field at its default: empty Guids, false flags and null strings.
        /// </summary>
        public ExtraActionInfo()
        {
        }

        [DataMember]
        public readonly bool OnlySingleUser;

        [DataMember]
        public readonly Guid TargetObject;
        
        [DataMember]
        readonly string _caption;

        public string Caption => _caption;
        /// <summary>
        /// ActionGuid's setter writes here, making this the only field that can change after
        /// construction.
        /// </summary>
        [DataMember]
        Guid _actionGuid;

        public Guid ActionGuid
        {
            get { return _actionGuid; }
            set { _actionGuid = value; }
        }

        [DataMember]
        readonly bool _systemAction;
        public bool SystemAction => _systemAction;

        [DataMember]
        readonly string _clientModule;
        public string ClientModule => _clientModule;

        [DataMember]
        readonly ToolboxPluginBindingTarget _target;
        public ToolboxPluginBindingTarget Target => _target;


        public override string ToString()
        {
            return $"ExtraAction:{Caption}, Id={ActionGuid}, ClientModule={ClientModule}, TargetObject={TargetObject}, Qualifier={ActionQualifier}";
        }

        [DataMember]
        readonly string _actionQualifier;

        public string ActionQualifier => _actionQualifier;
    }
}
