/*
 * Pairs a profiling category node with its mode indexes; the label is the node's full caption,
 * which ProfileCategories uses as the dictionary key.
 */
using Toolbox.General.Objects.Profiling;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache
{
    public class CategoryInfo
    {
        public string CategoryLabel => CategoryNode.FullCaption;
        public IProfilingCategoryNode CategoryNode { get; private set; }
        public ProfileModeIndex Indexes { get; private set; }
        public CategoryInfo(IProfilingCategoryNode pnode, ProfileModeIndex indexes)
        {
            Indexes = indexes;
            CategoryNode = pnode;
        }
    }
}
