/*
 * Records that a prediction bucket was removed from a structure list, and is the mirror of
 * PredictionsBucketAddChange. Undo adds the same bucket back with both trailing flags false, and
 * redo removes it again. Each passes on the collection of changes that the caller supplied, and a
 * list that is not a StructureList throws.
 */
using System;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using global::Toolbox.General.Data;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.Buckets
{
    public class PredictionsBucketRemoveChange : AbstractPredictionChange
    {
        protected override string GetDisplayInfo()
        {
            return string.Format("ID={0}, PredictionsBucketRemoveChange. Bucket={1}", Id, Bucket);
        }

        public PredictionsBucketRemoveChange(IResultsBucket<IPositionalData> bucket)
            : base(bucket)
        {

        }

        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {
            StructureList _list = list as StructureList;
            if (_list == null)
                throw new InvalidOperationException("BucketChange but not StructureList");

            // Re-adds the bucket with the same false, false arguments that the add change passes
            // on redo, so either way of restoring a bucket makes the same call.
            _list.AddPredictionBucket(Bucket, task, revertChanges, false, false);
        }

        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {
            StructureList _list = list as StructureList;
            if (_list == null)
                throw new InvalidOperationException("BucketChange but not StructureList");

            // Redo removes the same bucket instance that was kept when this change was built.
            _list.RemovePredictionBucket(Bucket, reApplyChanges);
        }
    }
}
