/*
 * Records that a producer's results bucket was added to or removed from a chemical list, so the
 * step can be undone and redone. Each Revert or ReApply first requires the list to be a
 * StructureList and throws InvalidOperationException for any other list. It then calls
 * AddResultsBucket or RemoveResultsBucket with the stored producer and bucket. Any changes made in
 * that step are handed to the passed ActionChanges collector.
 */
using System;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.Buckets
{
    /// <summary>
    /// A results bucket of a tree node was added to a list.
    /// </summary>
    public class BucketAddChange : BucketChange
    {
        public BucketAddChange(ResultProvider bucketProducer, IBasicBucket bucket)
            : base(bucketProducer, bucket)
        {
        }

        protected override string GetDisplayInfo()
        {
            return string.Format("ID={0}, BucketAddChange. Producer={1}; Bucket={2}", Id, BucketProducer, Bucket);
        }

        /// <summary>
        /// Undoing an add removes the same bucket of the same producer. The changes this removal
        /// makes go into revertChanges, so they can be tracked like any other action.
        /// </summary>
        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {
            // The pattern match both tests and casts. A null list also fails the test and throws,
            // so the method never reaches the call with a null list.
            if (!(list is StructureList sl))
                throw new InvalidOperationException("BucketChange but not StructureList");
            sl.RemoveResultsBucket(BucketProducer, Bucket, revertChanges);
        }

        /// <summary>
        /// Redoing repeats the original add with the producer and bucket captured at construction.
        /// </summary>
        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {
            if (!(list is StructureList sl))
                throw new InvalidOperationException("BucketChange but not StructureList");
            sl.AddResultsBucket(BucketProducer, Bucket, reApplyChanges);
        }
    }

    /// <summary>
    /// A results bucket of a tree node was removed from a list (and its sub-lists).
    /// </summary>
    public class BucketRemoveChange : BucketChange
    {
        public BucketRemoveChange(ResultProvider bucketProducer, IBasicBucket bucket)
            : base(bucketProducer, bucket)
        {
        }

        protected override string GetDisplayInfo()
        {
            return string.Format("ID={0}, BucketRemoveChange. Producer={1}; Bucket={2}", Id, BucketProducer, Bucket);
        }

        /// <summary>
        /// Undoing a removal adds the bucket back, mirroring BucketAddChange.Revert.
        /// </summary>
        public override void Revert(AbstractListContainer list, IDomainTask task, ActionChanges revertChanges)
        {
            if (!(list is StructureList sl))
                throw new InvalidOperationException("BucketChange but not StructureList");
            sl.AddResultsBucket(BucketProducer, Bucket, revertChanges);
        }

        /// <summary>
        /// Redoing removes the bucket again and records the resulting changes in reApplyChanges.
        /// </summary>
        public override void ReApply(AbstractListContainer list, IDomainTask task, ActionChanges reApplyChanges)
        {
            if (!(list is StructureList sl))
                throw new InvalidOperationException("BucketChange but not StructureList");
            sl.RemoveResultsBucket(BucketProducer, Bucket, reApplyChanges);
        }
    }
}
