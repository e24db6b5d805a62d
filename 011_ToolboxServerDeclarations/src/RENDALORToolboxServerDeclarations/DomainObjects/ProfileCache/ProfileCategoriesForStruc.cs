/*
 * Bundles a structure, the categories found for it, and the profiler's category set in one
 * settable holder.
 */
using System.Collections.Generic;
using Toolbox.General.Objects.Profiling;
using RENDALOR.Toolbox.Interfaces.Chemicals;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache
{
    public class ProfileCategoriesForStruc
    {
        public IStructure Structure { get; set; }
        public IEnumerable<CategoryInfo> StructureResult { get; set; }
        public ProfileCategories ProfileInfo { get; set; }
        
    }
}
