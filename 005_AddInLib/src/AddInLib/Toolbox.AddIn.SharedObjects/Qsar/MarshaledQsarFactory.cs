/*
 * Host-facing wrapper over a plug-in QSAR factory that passes through declarations and report
 * texts and copies sequences into lists. It builds plug-in work tasks from host tasks for the
 * training set, the test set and QSAR creation.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Data;
using Toolbox.Docking.Api.Objects.Qsar;
using Toolbox.Docking.Api.Units;

namespace Toolbox.AddIn.ScharedObjects.Qsar
{
    public class MarshaledQsarFactory : MarshaledObjectFactory<ITbQsarFactory>
    {
        public MarshaledQsarFactory(ITbQsarFactory factory, IFamilyGroup group)
            : base(factory, group)
        {
        }

        public QsarFlags QsarFlags => Factory.QsarFlags;

        public TbQsarStatistics Statistics => Factory.Statistics;

        public TbScale ScaleDeclaration => Factory.ScaleDeclaration;

        /// <summary>
        /// Null when the factory has no descriptor list; otherwise a new list copied from it.
        /// </summary>
        public List<QsarDescriptorInfo> XDescriptors => Factory.XDescriptors?.ToList();

        public IReadOnlyList<ChemicalWithData> TrainingSet(ExTbWorkTask task)
        {
            PluginTbWorkTask workTask = PluginWorkTask(task);
            // ToList enumerates the factory's sequence here and returns the finished copy.
            return Factory.TrainingSet(workTask).ToList();
        }

        public IReadOnlyList<ChemicalWithData> GetTestSet(ExTbWorkTask task)
        {
            PluginTbWorkTask workTask = PluginWorkTask(task);
            return Factory.GetTestSet(workTask).ToList();
        }

        public MarshaledQsar GetQsar(ExTbWorkTask task)
        {
            PluginTbWorkTask workTask = PluginWorkTask(task);
            ITbQsar qsar = Factory.GetQsar(workTask);
            // The QSAR wrapper shares this factory's family group.
            return new MarshaledQsar(qsar, FamilyGroup);
        }

        /// <summary>
        /// Copied into a new list on each read.
        /// </summary>
        public IReadOnlyList<string> EndpointLocation => Factory.EndpointLocation.ToList();

        public TbMetadata Metadata => Factory.Metadata;

        public string QmrfLocation => Factory.QmrfLocation;

        public string AggreementInfo => Factory.AgreementInfo;

        public string ReportDisclaimer => Factory.ReportDisclaimer;
    }
}
