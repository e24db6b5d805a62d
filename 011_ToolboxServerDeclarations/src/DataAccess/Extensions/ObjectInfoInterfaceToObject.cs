/*
 * Builds the info descriptors for toolbox objects: the base ToolboxObjectInfo and its calculator,
 * profiler, metabolism, QSAR and database subtypes. Each descriptor is built either from a live
 * object or from an info interface that already exists. GetToolboxObjectInfo picks a builder by
 * the object's runtime type. Each builder creates its subtype with kind-specific values and then
 * calls one of the two AssignObjectToObjectInfo overloads to fill the shared fields. The database
 * builder can fill missing record statistics through a repository taken from the container, then
 * checks the statistics again before using them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Calculators;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Metabolism;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Profiling;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Source;
using RENDALOR.Toolbox.Server.Declarations.Qsars;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Profiling;
using Toolbox.General.Substance.QA;
using StructureMap;

namespace RENDALOR.Toolbox.Server.Declarations.Extensions
{
    public static class ObjectInfoInterfaceToObject
    {
        /// <summary>
        /// Copies each shared field one to one from an info interface, so rebuilding an info from
        /// another info keeps the stored HasOptions and HasDomain values instead of deriving them
        /// again.
        /// </summary>
        static void AssignObjectToObjectInfo(IToolboxObjectInfo tbObj, ToolboxObjectInfo objInfo)
        {
            objInfo.ObjectAbout = tbObj.ObjectAbout;
            objInfo.ExtraActions = tbObj.ExtraActions;
            objInfo.HasOptions = tbObj.HasOptions;
            objInfo.ClientOptionsModule = tbObj.ClientOptionsModule;
            objInfo.SetOptions(tbObj.ResultsExplainer, tbObj.WorkWithMixtures, tbObj.WorkWithTautomericSets);
            objInfo.CanBeDeleted = tbObj.CanBeDeleted;
            objInfo.HasDomain = tbObj.HasDomain;
            objInfo.ClientDomainExplainer = tbObj.ClientDomainExplainer;
            objInfo.ClientVisualizer = tbObj.ClientVisualizer;
        }

        /// <summary>
        /// Derives the shared fields by testing which optional interfaces the live object
        /// implements. HasDomain, ClientDomainExplainer and ClientVisualizer are only written when
        /// the object is an IDomainProvider or IToolboxViewable, so values set earlier, such as in
        /// an object initializer, survive otherwise.
        /// </summary>
        static void AssignObjectToObjectInfo(IToolboxObject tbObj, ToolboxObjectInfo objInfo)
        {
            objInfo.ObjectAbout = tbObj.AboutInfo;


            // Options count only when the object is tunable and names a non-blank client module. A
            // tunable object whose module name is whitespace gets HasOptions false and an empty
            // module string.
            if (tbObj is ITunableObject options && !string.IsNullOrWhiteSpace(options.ClientOptionsModule))
            {
                objInfo.HasOptions = true;
                objInfo.ClientOptionsModule = options.ClientOptionsModule;
            }
            else
            {
                objInfo.HasOptions = false;
                objInfo.ClientOptionsModule = string.Empty;
            }

            objInfo.SetOptions(tbObj.ResultsExplainer, tbObj.Capabilities.WorkWithMixtures, tbObj.Capabilities.WorkWithTautomericSets);

            if (tbObj is IDomainProvider domainPorvider)
            {
                // A QSAR with a null Domain reports false; every other domain provider reports
                // true, whatever its domain holds.
                objInfo.HasDomain = tbObj is IToolboxQsar qsar && qsar.Domain == null ? false : true;
                objInfo.ClientDomainExplainer = domainPorvider.DomainVisualizer;
            }

            if (tbObj is IToolboxViewable viewable)
            {
                objInfo.ClientVisualizer = viewable.ClientViewModule;
            }

            objInfo.CanBeDeleted = tbObj.Capabilities.CanBeDeleted;
            // CanBeDeleted is assigned before this check, so a deletable object that is not an
            // IObjectConsumer throws and leaves objInfo partly filled.
            if(objInfo.CanBeDeleted && !(tbObj is IObjectConsumer)) throw new ArgumentException("Object with that CanBeDeleted not implement IObjectConsumer");
            // ExtraActions is null, not an empty collection, when the object provides no extra
            // actions.
            objInfo.ExtraActions = tbObj is IExtraActionProvider actions ? actions.GetExtraActions() : null;
        }

        public static ToolboxObjectInfo GetGhostObjectInfo(this IToolboxGhostObject sysObj)
        {
            ToolboxObjectInfo info = new ToolboxObjectInfo(sysObj);
            AssignObjectToObjectInfo(sysObj, info);
            return info;
        }

        /// <summary>
        /// The first matching interface wins, so an object implementing, for example, both
        /// IToolboxCalculator and IToolboxQsar is described as a calculator. The container is used
        /// only by the source branch. Any type that matches none of the checks throws.
        /// </summary>
        public static ToolboxObjectInfo GetToolboxObjectInfo(this IToolboxObject tbObj, IContainer container)
        {
            if (tbObj is IToolboxCalculator calculator) return calculator.GetCalcInfoObject();
            if (tbObj is IToolboxProfiler profiler) return profiler.GetProfilerInfoObject();
            if (tbObj is IToolboxMetaboliser metabo) return metabo.GetMetaboInfoObject();
            if (tbObj is IToolboxQsar qsar) return qsar.GetQsarInfoObject();
            if (tbObj is IToolboxSource source) return source.GetDatabaseObjectInfo(container);
            if (tbObj is IToolboxGhostObject ghost) return ghost.GetGhostObjectInfo();
            throw new InvalidOperationException($"Unknown object type: {tbObj.GetType()}");
        }

        /// <summary>
        /// Is3D and IsExperimental are set after construction here, whereas the live-object
        /// overload passes them, together with Unit, to the constructor.
        /// </summary>
        public static CalculatorToolboxObjectInfo GetCalcInfoObject(this IToolboxCalculatorInfo calc)
        {
            CalculatorToolboxObjectInfo info = new CalculatorToolboxObjectInfo(calc);
            AssignObjectToObjectInfo(calc, info);
            info.Is3D = calc.Is3D;
            info.IsExperimental = calc.IsExperimental;
            return info;
        }

        public static CalculatorToolboxObjectInfo GetCalcInfoObject(this IToolboxCalculator calc)
        {
            CalculatorToolboxObjectInfo info = new CalculatorToolboxObjectInfo(calc, calc.Unit, calc.Is3D, calc.IsExperimental);
            AssignObjectToObjectInfo(calc, info);

            return info;
        }

        public static ProfilerToolboxObjectInfo GetProfilerInfoObject(this IProfilerToolboxObjectInfo prof)
        {
            // The constructor already receives the categories, profiler type and tox info, but
            // they are assigned again after the shared copy. ToxProfilerExtraInfo is replaced by a
            // new instance constructed from the interface's value.
            ProfilerToolboxObjectInfo info =  new ProfilerToolboxObjectInfo(prof, prof.CounterProfile, prof.AllCategories, prof.ProfilerType, prof.ToxProfilerExtraInfo, prof.CanAddDomain);
            AssignObjectToObjectInfo(prof, info);

            info.AllCategories = prof.AllCategories;
            info.CategoryColors = prof.CategoryColors;
            info.ReturnsPreorderedResults = prof.ReturnsPreorderedResults;
            info.ProfilerType = prof.ProfilerType;
            info.ToxProfilerExtraInfo = new ToxicologicalProfilerExtraInfo(prof.ToxProfilerExtraInfo);

            return info;
        }

        /// <summary>
        /// Appends one label and one list per tuple, in order, so CategoryLabels[i] stays paired
        /// with CorrespondingToxInfo[i]. Existing entries are kept, and an empty definition adds
        /// nothing.
        /// </summary>
        public static void FillToxProfilerExtraInfo(ToxicologicalProfilerExtraInfo toxProfilerExtraInfo, List<Tuple<string, List<ToxicologicalProfilerExtraInfoItem>>> toxProfilerDefinition)
        {
            foreach (Tuple<string, List<ToxicologicalProfilerExtraInfoItem>> x in toxProfilerDefinition)
            {
                toxProfilerExtraInfo.CategoryLabels.Add(x.Item1);
                toxProfilerExtraInfo.CorrespondingToxInfo.Add(x.Item2);
            }
        }

        public static ProfilerToolboxObjectInfo GetProfilerInfoObject(this IToolboxProfiler prof)
        {
            // Only the direct children of the category root are read; nested category nodes are
            // not walked.
            List<string> allCategories = new List<string>(prof.AllCategories.ChildList.Select(x => x.CategoryString()));
            ToxicologicalProfilerExtraInfo toxProfilerExtraInfo = new ToxicologicalProfilerExtraInfo();

            foreach (IProfilingCategoryNode x in prof.AllCategories.ChildList)
            {
                toxProfilerExtraInfo.CategoryLabels.Add(x.FullCaption);
                // A node with no tox definition adds a null entry, which keeps this list aligned
                // index for index with CategoryLabels.
                toxProfilerExtraInfo.CorrespondingToxInfo.Add(x.ToxProfilerDefinition?.ToList());
            }

            // For a wrapper, domain extendability is tested on its Origin, so a wrapped profiler
            // reports the CanAddDomain of the object it wraps.
            IToolboxObject obj = prof is IObjectWrapper wrapper ? wrapper.Origin : prof;
            bool domainCanBeAdded = obj is IDomainExtendable dExtendable && dExtendable.CanAddDomain;
            ProfilerToolboxObjectInfo info = new ProfilerToolboxObjectInfo(prof, prof.CounterCategory, allCategories, prof.ProfilerType, toxProfilerExtraInfo, domainCanBeAdded);
            AssignObjectToObjectInfo(prof, info);


            // Colours are keyed by NodeCaption, while the labels above use FullCaption and
            // CategoryString. ToDictionary throws ArgumentException if two child categories share
            // a NodeCaption.
            info.CategoryColors = new ReadOnlyDictionary<string, System.Drawing.Color>(prof.AllCategories.ChildList.ToDictionary(category => category.NodeCaption, category => category.Color));
            info.ReturnsPreorderedResults = prof.ReturnsPreorderedResults;
            info.ProfilerType = prof.ProfilerType;

            return info;
        }

        public static MetabolismToolboxObjectInfo GetMetaboInfoObject(this IMetabolismToolboxObjectInfo metabo)
        {
            MetabolismToolboxObjectInfo info = new MetabolismToolboxObjectInfo(metabo);
            AssignObjectToObjectInfo(metabo, info);
            return info;
        }

        public static MetabolismToolboxObjectInfo GetMetaboInfoObject(this IToolboxMetaboliser metabo)
        {
            MetabolismToolboxObjectInfo info = new MetabolismToolboxObjectInfo(metabo, metabo.IsObserved, metabo.ProductName);
            AssignObjectToObjectInfo(metabo, info);
            return info;
        }

        public static QsarToolboxObjectInfo GetQsarInfoObject(this IQsarToolboxObjectInfo qsar)
        {
            QsarToolboxObjectInfo info = new QsarToolboxObjectInfo(qsar, qsar.Scale, qsar.Unit, qsar.CanBeEdited, qsar.CanBeExported, qsar.SlowCalculations, qsar.AgreementInfo)
            {
                Position = qsar.Position, 
                HasDomain = qsar.HasDomain
            };

            AssignObjectToObjectInfo(qsar, info);

            return info;
        }

        public static QsarToolboxObjectInfo GetQsarInfoObject(this IToolboxQsar qsar)
        {
            // A wrapper reports its own IsEditableQsar flag; any other QSAR counts as editable
            // exactly when it implements IToolboxEditableQsar. HasDomain is set here from Domain
            // and is set again by AssignObjectToObjectInfo if the QSAR is an IDomainProvider,
            // using the same null test.
            QsarToolboxObjectInfo info = new QsarToolboxObjectInfo(qsar, qsar.Scale, qsar.Unit, qsar is IToolboxQsarWrapper wrapper ? wrapper.IsEditableQsar : qsar is IToolboxEditableQsar, qsar.IsExportable(), qsar.SlowCalculations, qsar.AggreementInfo)
            {
                Position = new Designation(qsar), 
                HasDomain = qsar.Domain != null
            };

            AssignObjectToObjectInfo(qsar, info);

            return info;
        }

        public static DatabaseToolboxObjectInfo GetDatabaseObjectInfo(this IToolboxSource db, IContainer container)
        {
            // Only a RegisteredSource origin can be described; any other origin throws, with the
            // origin in the message.
            if(!(db.Origin is RegisteredSource source)) throw new ArgumentException("Unknown db source: " + db.Origin);

            bool isInv = source is Inventory;
            var aboutVars = new List<AboutTextPair>();
            // Deletable only when the origin has no QA flag and the source is not named "ADME
            // Database". Options are always off for sources.
            DatabaseToolboxObjectInfo info = new DatabaseToolboxObjectInfo(source.Name, db.Guid, db.Version)
            {
                IsInventory = isInv,
                 HasOptions = false,
                 CanBeDeleted =  db.Origin.QAFlag == SubstanceSourceQaFlag.None && source.Name != "ADME Database",
            };

            // Missing statistics are computed for just this source by a repository resolved from
            // the container and disposed after the call.
            if (source.RecordsStat == null)
            {
                using (ISourceStatsRepository repo = container.GetInstance<ISourceStatsRepository>())
                {
                    repo.SetSourceStatistic(new List<Source>() { source });
                }
            }

            // Checked again because the repository may still leave RecordsStat null. In that case
            // no record info and no substance counts are added to the about pairs.
            if (source.RecordsStat != null)
            {
                RecordsInfo recordsInfo = new RecordsInfo(source.RecordsStat.Records, source.RecordsStat.Records2D, source.RecordsStat.TautomerRecords);
                info.SetRecordInfo(recordsInfo);
                aboutVars.Add(new AboutTextPair("Substances", recordsInfo.Records.ToString()));
                aboutVars.Add(new AboutTextPair("Substances in 2D", recordsInfo.RecordsInTwo2.ToString()));
            }

            aboutVars.Add(new AboutTextPair("Adopted", source.Adopted));

            DataInfo dataInfo;
            // Only a Database origin with statistics contributes endpoints and a data count.
            // Anything else gets zero data and empty lists, so SetDataInfo runs on every path.
            if (db.Origin is Database dbSource && dbSource.Statistics != null)
            {
                // Each endpoint path becomes one string with its parts joined by "#", and the
                // paths are later listed one per line.
                dataInfo = new DataInfo(dbSource.Statistics.DataCount, dbSource.Statistics.Endpoints, dbSource.Statistics.EndpointPaths.Select(x => x.DelimitedString("#")));
                aboutVars.Add(new AboutTextPair("Endpoints", string.Join("\n", dataInfo.Endpoints)));
                aboutVars.Add(new AboutTextPair("Endpoint paths", string.Join("\n", dataInfo.PathsList)));
                aboutVars.Add(new AboutTextPair("Data", dataInfo.Data.ToString()));
            }
            else
            {
                dataInfo = new DataInfo(0, new List<string>(), new List<string>());
            }
            info.SetDataInfo(dataInfo);


            aboutVars.Add(new AboutTextPair("Version", source.Version.ToString()));
            // The about text combines the source's descriptive fields, the help file of the
            // object's own AboutInfo, and the pairs collected so far: substances, adopted,
            // endpoints, data and version.
            ToolboxObjectAbout objInfo = new ToolboxObjectAbout(source.Description, source.Donator, source.Disclaimer, source.Authors, source.Url, source.Name, db.AboutInfo.HelpFile, aboutVars);

            aboutVars.Add(new AboutTextPair("Source quality", source.QAFlag.ExplainSourceQA()));
            info.ObjectAbout = objInfo;
            return info;
        }


    }
}
