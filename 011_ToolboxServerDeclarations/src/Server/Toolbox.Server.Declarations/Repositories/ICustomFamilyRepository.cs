/*
 * Declares storage for ICustomFamily objects on top of ITBRepositoryBase. Add, AddOrUpdate and
 * Remove by Guid return bool, Update takes a whole collection, GetAll lists the families, and
 * GetFamiliesWithData returns IUnitFamily entries for an IFamilyGroup.
 */
using System;
using RENDALOR.UoM.Interfaces;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface ICustomFamilyRepository : ITBRepositoryBase
    {
        ICollection<IUnitFamily> GetFamiliesWithData(IFamilyGroup familyGroup);
        bool Add(ICustomFamily family);
        bool AddOrUpdate(ICustomFamily family);
        ICollection<ICustomFamily> GetAll();
        void Update(ICollection<ICustomFamily> family);
        bool Remove(Guid familyId);
    }
}
