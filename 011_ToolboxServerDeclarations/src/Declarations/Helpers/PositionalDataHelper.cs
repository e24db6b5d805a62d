/*
 * Replaces the description of each editable prediction with an augmented one built by the
 * biolibrary service taken from the task's container. The first overload keeps only positional
 * data that also implements IToolboxDescriptionEditable and hands it to the second. A null
 * sequence does nothing in either overload.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public static class PositionalDataHelper
    {
        public static void AugmentDataWithTaxonomy(IDomainTask task, IEnumerable<IPositionalData> data)
        {
            if (data == null) return;
            var tbPredictions = data.Where(p => p is IToolboxDescriptionEditable).Cast<IToolboxDescriptionEditable>();
            AugmentDataWithTaxonomy(task, tbPredictions);
        }

        public static void AugmentDataWithTaxonomy(IDomainTask task, IEnumerable<IToolboxDescriptionEditable> tbPredictions)
        {
            if(tbPredictions==null) return;

            var bio = task.DomainObjectSource.Container.GetInstance<Service.IBiolibraryService>();
            foreach (var prediction in tbPredictions)
            {
                var newDesc = new Description();
                // The prediction's description is replaced only when the service returns true.
                // Otherwise the prediction keeps its current description and the new Description
                // is discarded.
                if (bio.AugmentMetadataForSpecies(prediction.Description, null, newDesc))
                {
                    prediction.ReplaceDescription(newDesc);
                }
            }
        }
    }
}
