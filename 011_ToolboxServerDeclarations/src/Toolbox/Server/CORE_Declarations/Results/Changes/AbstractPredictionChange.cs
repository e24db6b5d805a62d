/*
 * Base for changes that add or remove a prediction bucket, keeping the bucket so that subclasses
 * can undo and redo the change. It gives no transport change, so these changes are not sent as
 * transport changes.
 */
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using global::Toolbox.General.Data;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.Buckets
{
    public abstract class AbstractPredictionChange : ActionChange
    {
        protected readonly IResultsBucket<IPositionalData> Bucket;

        protected AbstractPredictionChange(IResultsBucket<IPositionalData> bucket)
        {
            Bucket = bucket;
        }

        public override AbstractTransportChange ToTransportChange(RENDALOR.Toolbox.Server.Declarations.ChemList.AbstractListContainer list)
        {
            return null;
        }
    }
}
