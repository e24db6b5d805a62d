/*
 * Records that a prediction bucket was added to a structure list. Undo removes the bucket and redo
 * adds it back, and each call hands on the collection of changes that the caller passed in. It is
 * the mirror of PredictionsBucketRemoveChange, and both accept only a StructureList.
 */
using System;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using global::Toolbox.General.Data;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.Buckets
{
    public class PredictionsBucketAddChange : AbstractPredictionChange
    {
        protected override string GetDisplayInfo()
        {
            return string.Format("ID={0}, PredictionsBucketAddChange. Bucket={1}", Id, Bucket);
        }

        public PredictionsBucketAddChange(IResultsBucket<IPositionalData> bucket)
            : base(bucket)
        {

        }

        /// <summary>
        /// Throws when the list is not a StructureList, because prediction buckets are removed only
        /// through StructureList.
        /// </summary>
        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {
            StructureList _list = list as StructureList;
            if (_list == null)
                throw new InvalidOperationException("BucketChange but not StructureList");
            _list.RemovePredictionBucket(Bucket, revertChanges);
        }

        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {
            StructureList _list = list as StructureList;
            if (_list == null)
                throw new InvalidOperationException("BucketChange but not StructureList");
            // Re-adds the same bucket instance with both trailing flags set to false, the same
            // values the remove change uses when it undoes a removal.
            _list.AddPredictionBucket(Bucket, task, reApplyChanges, false, false);
        }
    }
}
