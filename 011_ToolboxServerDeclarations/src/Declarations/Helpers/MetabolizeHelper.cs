using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Metabolism;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    /// <summary>
    /// This static class adds functionality to the IToolboxMetaboliser class, 
    /// meaning that for a simple call to the Metaboilise method, you can directly
    /// quierry the resulting metabolites, the workbasket or the metabolism
    /// result
    /// </summary>
    public static class MetabolizeHelper
    {
        /// <summary>
        /// Returns a collection of IStructure containing the metabolites of this structure.
        ///
        /// </summary>
        /// <param name="structure"></param>
        /// <param name="metaboliser"></param>
        /// <param name="myTask"></param>
        /// <returns>Metabolites of the target, can be empty, never null</returns>
        public static IReadOnlyList<IStructure> GetMetabolites(this IStructure structure, IToolboxMetaboliser metaboliser, IToolboxTask myTask)
        {
            // Resolves the structure to a work basket through the task before metabolising.
            var target = myTask.GetWorkBasket(structure);
            return GetMetabolites(target, metaboliser);
        }
        /// <summary>
        /// Returns a collection of IStructure containing the metabolites of this workBasket.
        /// 
        /// </summary>
        /// <param name="target"></param>
        /// <param name="metaboliser"></param>
        /// <returns>Metabolites of the target, can be empty, never null</returns>
        public static IReadOnlyList<IStructure> GetMetabolites(this IWorkBasket target, IToolboxMetaboliser metaboliser)
        {
            MetabolismResult results = metaboliser.Metabolize(target);

            // Both a null result and a null Products list give a fresh empty list, so callers
            // never receive null.
            if (results != null && results.Products!=null) return results.Products;

            return new List<IStructure>();
        }

        public static MetabolismResult GetMetaboResult(this IWorkBasket basket, IToolboxMetaboliser metaboliser)
        {
            // Unlike GetMetabolites, this returns the metaboliser's result unchecked, so a null
            // result reaches the caller.
            return metaboliser.Metabolize(basket);
        }
        public static MetabolismResult GetMetaboResult(this IStructure structure, IToolboxMetaboliser metaboliser, IToolboxTask myTask)
        {
            var target = myTask.GetWorkBasket(structure);
            return GetMetaboResult(target, metaboliser);
        }
    }
}
