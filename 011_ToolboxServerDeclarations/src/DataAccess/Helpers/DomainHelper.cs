/*
 * Converts a domain status between the API enum TbDomainStatus and the general DomainStatus, and
 * renders the API value as display text. Both conversions pair the four same-named members and
 * throw ArgumentOutOfRangeException on any other value, while ToText falls back to the enum's own
 * name.
 */
using System;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Objects;
using TbDomainStatus = Toolbox.Docking.Api.Objects.TbDomainStatus;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public static class DomainHelper
    {
        public static string ToText(this TbDomainStatus domainStatus)
        {
            switch (domainStatus)
            {
                case TbDomainStatus.Undefined:
                    return "Undefined";
                case TbDomainStatus.NotApplicable:
                    return "Not applicable";
                case TbDomainStatus.OutOfDomain:
                    return "Out of domain";
                case TbDomainStatus.InDomain:
                    return "In domain";
                default:
                    // A value outside the four named members, for example an integer cast to the
                    // enum, renders through ToString, which gives its number.
                    return domainStatus.ToString();
            }
        }

        public static DomainStatus ToDomainDomain(this TbDomainStatus apiDomain)
        {
            switch (apiDomain)
            {
                case TbDomainStatus.Undefined:
                    return DomainStatus.Undefined;
                case TbDomainStatus.NotApplicable:
                    return DomainStatus.NotApplicable;
                case TbDomainStatus.OutOfDomain:
                    return DomainStatus.OutOfDomain;
                case TbDomainStatus.InDomain:
                    return DomainStatus.InDomain;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiDomain), apiDomain, null);
            }
        }

        /// <summary>
        /// The parameter holds a general DomainStatus despite its name, and the exception reports
        /// that name.
        /// </summary>
        public static TbDomainStatus ToApiDomain(this DomainStatus apiDomain)
        {
            switch (apiDomain)
            {
                case DomainStatus.Undefined:
                    return TbDomainStatus.Undefined;
                case DomainStatus.NotApplicable:
                    return TbDomainStatus.NotApplicable;
                case DomainStatus.OutOfDomain:
                    return TbDomainStatus.OutOfDomain;
                case DomainStatus.InDomain:
                    return TbDomainStatus.InDomain;
                default:
                    throw new ArgumentOutOfRangeException(nameof(apiDomain), apiDomain, null);
            }
        }
    }
}
