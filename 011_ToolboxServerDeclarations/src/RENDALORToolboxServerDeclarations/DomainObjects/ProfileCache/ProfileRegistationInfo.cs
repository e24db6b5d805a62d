/*
 * A plain settable record describing one registered profile, with its identifiers, name, hash and
 * creation time.
 */
using System;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache
{
    public class ProfileRegistationInfo
    {
        public int Id { get; set; }
        public Guid Identity { get; set; }
        public string Name { get; set; }
        public int Hash { get;set;}
        public DateTime Created { get; set; }
    }
}
