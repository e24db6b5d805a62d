using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;

namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
    public static class StructureListExtensions
    {
        /// <summary>
        /// Disposable object constructor that monitors the changes to providers
        /// while it is alive. Once the object disposed, the result is reported thought the callback
        /// The idiom of using may be used, like:
        /// using(var report = StructureList.MonitorProviders(mode,callback))
        /// {
        ///    <![CDATA[_ = structurelist.Providers;]]>
        /// }
        /// </summary>
        /// <param name="list">Structure list to monitor</param>
        /// <param name="mode">What providers are monitored - all attached, all removed or all mixed changes</param>
        /// <param name="report">Callback, that is called when object is disposed</param>
        /// <returns></returns>
        public static IDisposable MonitorProviders(this StructureList list, ProviderChange mode, ReportCallback report)
        {
            // Monitoring starts at this call. Providers are compared when the returned object is
            // disposed.
            return new ResultProviderMonitor(list, mode, report);
        }
    }

    /// <summary>
    /// Internal helper class that monitors changes in providers 
    /// </summary>
    class ResultProviderMonitor : IDisposable
    {
        protected IReadOnlyList<ResultProvider> InitialProviders { get; private set; }
        protected ProviderChange Mode { get; private set; }
        protected StructureList List { get; private set; }
        protected ReportCallback Report { get; private set; }

        public ResultProviderMonitor(StructureList list, ProviderChange mode, ReportCallback report)
        {
            Mode = mode;
            List = list;
            Report = report;

            // Snapshot of the tree taken now. It is compared against the tree at Dispose.
            InitialProviders = list.AllTreeNodes;
        }

        public void Dispose()
        {
            // Without a callback, Dispose does nothing.
            if (Report == null)
                return;

            IEnumerable<ResultProvider> changes = Enumerable.Empty<ResultProvider>();

            // Any mode other than Added or Removed reports an empty list.
            switch (Mode)
            {
                case ProviderChange.Added:
                    // Except is a set difference with default equality, so duplicates collapse.
                    changes = List.AllTreeNodes.Except(InitialProviders);
                    break;
                case ProviderChange.Removed:
                    changes = InitialProviders.Except(List.AllTreeNodes);
                    break;
            }

            // Materialised before the callback, so the result does not re-evaluate against later
            // tree changes.
            Report(changes.ToList());
        }
    }

}
