/*
 * Abstract base for changes that affect a set of result-provider tree nodes. It owns a private
 * copy of the providers, which callers can query and shrink.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.TreeNodes
{
    public abstract class TreeNodeChange : ActionChange
    {
        protected readonly List<ResultProvider> Providers;

        public bool Contains(ResultProvider provider) => Providers.Contains(provider);

        public IReadOnlyList<ResultProvider> ChangedProviders => Providers;

        public bool Remove(ResultProvider provider) => Providers.Remove(provider);

        protected TreeNodeChange(IEnumerable<ResultProvider> updatedProviders)
        {
            // Copying means Remove changes only this change's list, not the caller's collection.
            // ChangedProviders exposes that same live list.
            Providers = new List<ResultProvider>(updatedProviders);

        }
    }
}
