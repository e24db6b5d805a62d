/*
 * Records the deletion of custom families from the family group resolved through StructureMap,
 * together with the serialized new groups. Undoing it adds the families back, and redoing it
 * removes each family. Neither direction touches the list or task, and neither records anything
 * into the change set passed in. Only the transport form uses the serialized groups.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.StructureMap;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes
{
    public class ScaleDeleteChange : ActionChange
    {
        protected override string GetDisplayInfo() => $"ID={Id}, ScaleDeleteChange";

        public ScaleDeleteChange(IEnumerable<ICustomFamily> customFamilies, IEnumerable<string> newGroupsSerialized)
        {
            // Both inputs are copied. NewGroupsSerialized stays null when null is passed, while
            // CustomFamilies falls back to an empty list, so the loops below always have something
            // to iterate.
            NewGroupsSerialized = newGroupsSerialized?.ToList();
            CustomFamilies = customFamilies?.ToList() ?? new List<ICustomFamily>();
        }

        private IEnumerable<string> NewGroupsSerialized { get; }
        private IEnumerable<ICustomFamily> CustomFamilies { get; }

        public override void Revert(
            AbstractListContainer list,
            IDomainTask task,
            ActionChanges revertChanges
        )
        {
            // The family group is resolved from the container on each call rather than held by the
            // change.
            var familyGroup = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
            familyGroup.AddCustomFamilies(CustomFamilies);
        }

        public override void ReApply(
            AbstractListContainer list,
            IDomainTask task,
            ActionChanges reApplyChanges
        )
        {
            var familyGroup = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
            foreach (var cf in CustomFamilies)
                familyGroup.RemoveCustomFamily(cf);
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            // Sends the serialized groups and families exactly as captured at construction.
            return new ScaleDeleteTransportChange(NewGroupsSerialized, CustomFamilies);
        }
    }
}
