/*
 * Base for changes tied to a basic bucket and to the result provider that produced it; subclasses
 * read both fields. ToTransportChange returns null, so changes built on this base produce no
 * transport change.
 */
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.Buckets
{
    public abstract class BucketChange : ActionChange
    {
        protected readonly IBasicBucket Bucket;
        protected readonly ResultProvider BucketProducer;

        protected BucketChange(ResultProvider bucketProducer, IBasicBucket bucket)
        {
            Bucket = bucket;
            BucketProducer = bucketProducer;
        }

        public override AbstractTransportChange ToTransportChange(AbstractListContainer list)
        {
            return null;
        }
    }
}
