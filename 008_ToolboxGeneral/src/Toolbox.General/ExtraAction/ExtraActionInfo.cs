/*
 * Describes an extra action bound to one target object, holding its caption, action id, binding
 * target, client module, two flags and a qualifier. Every field is readonly and is set once by the
 * full constructor. The shorter constructor builds an instance from an API
 * TbExtraActionDefinition, and GetApiActionDefinition turns it back into one. Both directions
 * convert the binding target through ExtraActionTargetHelper.
 */
using System;
using System.Runtime.Serialization;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.General.Plugin;


namespace Toolbox.General.ExtraAction
{
    [DataContract]
    public class ExtraActionInfo
    {
        [DataMember]
        private readonly string _caption;
        [DataMember]
        public readonly bool OnlySingleUser;
        [DataMember]
        private readonly Guid _actionGuid;
        [DataMember]
        public readonly Guid TargetObject;
        [DataMember]
        private readonly bool _systemAction;
        [DataMember]
        private readonly string _clientModule;
        [DataMember]
        private readonly ToolboxPluginBindingTarget _target;
        [DataMember]
        private readonly string _actionQualifier;

        public ExtraActionInfo(Guid objectId, TbExtraActionDefinition actionDefinition) :this(objectId,actionDefinition.Caption,actionDefinition.Guid, actionDefinition.Target.ToDomainBindingTarget(),false, actionDefinition.ClientModule,false,null)
        {
        }

        public TbExtraActionDefinition GetApiActionDefinition()
        {
            // Only caption, action id, target and client module go back, so TargetObject,
            // OnlySingleUser, SystemAction and ActionQualifier are lost in the round trip.
            return new TbExtraActionDefinition(Caption,ActionGuid, Target.ToApiBindingTarget(), ClientModule);
        }

        public ExtraActionInfo(Guid targetObject, string caption, Guid actionGuid, ToolboxPluginBindingTarget target, bool onlySingleUser, string clientModule,bool systemAction, string actionQualifier)
        {
            TargetObject = targetObject;
            this.OnlySingleUser = onlySingleUser;
            this._caption = caption;
            this._actionGuid = actionGuid;
            this._target = target;
            _systemAction = systemAction;            
            _clientModule = clientModule;
            _actionQualifier = actionQualifier;
        }

        public string Caption { get => _caption; }

        public Guid ActionGuid { get => _actionGuid;  }

        public bool SystemAction { get => _systemAction;  }

        public string ClientModule { get => _clientModule; }

        public ToolboxPluginBindingTarget Target { get => _target; }

        public override string ToString()
        {
            // Target, OnlySingleUser and SystemAction do not appear in this text.
            return string.Format("ExtraAction:{0}, Id={1}, ClientModule={2}, TargetObject={3}, Qualifier={4}", Caption,ActionGuid, ClientModule,TargetObject,ActionQualifier);
        }

        public string ActionQualifier { get => _actionQualifier; }
    }
}
