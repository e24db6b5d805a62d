/*
 * Wraps a custom family repository and keeps its families in a dictionary keyed by Identity,
 * filled from the inner GetAll on first use of Families. Each member except GetFamiliesWithData
 * and Dispose runs under a lock on the instance, calls the inner repository first and then updates
 * the dictionary. Update and Remove touch the dictionary only when it is already loaded, so they
 * never start the first load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Toolbox.Server.Domain.Persistance
{
    /// <summary>
    /// Keeps the custom families of the decorated repository in memory after the first <see cref="GetAll"/>; writes go
    /// through to the repository and into the cache.
    /// </summary>
    public class CustomFamilyCache : ICustomFamilyRepository
    {
        private readonly ICustomFamilyRepository _inner;
        /// <summary>
        /// Null until first read through Families; writes made before then are seen when the load
        /// runs.
        /// </summary>
        private Dictionary<Guid, ICustomFamily> _families;

        public CustomFamilyCache(ICustomFamilyRepository inner)
        {
            _inner = inner;
        }

        private Dictionary<Guid, ICustomFamily> Families => _families ?? (_families = _inner.GetAll().ToDictionary(x => x.Identity));

        /// <summary>
        /// Returns a new list, so callers can enumerate it outside the lock.
        /// </summary>
        public ICollection<ICustomFamily> GetAll()
        {
            lock (this)
                return Families.Values.ToList();
        }

        public bool Add(ICustomFamily family)
        {
            lock (this)
            {
                // A family already cached returns false without calling the inner repository.
                if (Families.ContainsKey(family.Identity))
                    return false;
                var added = _inner.Add(family);
                Families[family.Identity] = family;
                return added;
            }
        }

        public bool AddOrUpdate(ICustomFamily family)
        {
            lock (this)
            {
                var changed = _inner.AddOrUpdate(family);
                Families[family.Identity] = family;
                return changed;
            }
        }

        /// <summary>
        /// Goes straight to the inner repository, without the lock or the cache.
        /// </summary>
        public ICollection<IUnitFamily> GetFamiliesWithData(IFamilyGroup familyGroup) => _inner.GetFamiliesWithData(familyGroup);

        public void Update(ICollection<ICustomFamily> family)
        {
            lock (this)
            {
                _inner.Update(family);
                if (_families != null)
                    foreach (var f in family)
                        _families[f.Identity] = f;
            }
        }

        public bool Remove(Guid familyId)
        {
            lock (this)
            {
                var removed = _inner.Remove(familyId);
                _families?.Remove(familyId);
                return removed;
            }
        }

        /// <summary>The cache lives as long as its container; its repository stays open with it.</summary>
        public void Dispose()
        {
        }
    }
}
