using System;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Values are explicit so serialized statuses stay stable; renumbering would change what stored
    /// values mean.
    /// </summary>
    [Serializable]
    public enum TbDomainStatus
    {
        /// <summary>
        /// TbDomainStatus Undefined means the domain status is unknown.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// TbDomainStatus NotApplicable means the prediction is not calculated because the object is not applicable for this chemical.
        /// </summary>
        NotApplicable = 1,

        /// <summary>
        /// TbDomainStatus OutOfDomain means the prediction score is not in reliable range according to statistics and it warns small accuracy.
        /// </summary>
        OutOfDomain = 2,

        /// <summary>
        /// TbDomainStatus TbDataDomain::stInDomain means the model score is in reliable range according to statistics with various statistical highlights.
        /// </summary>
        InDomain = 3
    }
}
