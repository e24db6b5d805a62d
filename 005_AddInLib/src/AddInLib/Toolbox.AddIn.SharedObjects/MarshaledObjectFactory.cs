/*
 * Base for host-callable wrappers around a plug-in factory of type T. It forwards identity and
 * flags, and it forwards the tunable, explain and delete members when the factory supports them,
 * falling back to null, an empty list or false otherwise. Host tasks are turned into plug-in tasks
 * bound to FamilyGroup before they reach the factory. Initialization goes through the ExTbInitTask
 * overload, which folds the outcome and the log into one ErrorLogInfo.
 */
using System;
using System.Collections.Generic;
using RENDALOR.UoM.Interfaces;
using Toolbox.AddIn.SharedObjects.Monitoring;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.AddIn.ScharedObjects
{
    public abstract class MarshaledObjectFactory<T> : MarshalByRefObject, IMarshaledObjectFactory,
        ITbObjectFactoryExplain, ITbObjectFactory, ITbObjectFactoryTunable, ITbObjectFactoryDelete
        where T : ITbObjectFactory
    {
        protected T Factory;

        /// <summary>
        /// Unit family group handed to each plug-in task built by PluginInitTask and
        /// PluginWorkTask.
        /// </summary>
        protected IFamilyGroup FamilyGroup;

        protected MarshaledObjectFactory(T factory, IFamilyGroup group)
        {
            Factory = factory;
            FamilyGroup = group;
        }

        public TbObjectId ObjectId => Factory.ObjectId;

        public TbObjectAbout ObjectAbout => Factory.ObjectAbout;

        public bool Delete()
        {
            if (Factory is ITbObjectFactoryDelete deletable)
                return deletable.Delete();
            return false;
        }

        public TbObjectFlags Flags => Factory.Flags;

        public string ClientOptionsModule
        {
            get
            {
                if (Factory is ITbObjectFactoryTunable tunable)
                    return tunable.ClientOptionsModule;
                return null;
            }
        }

        public string GetDefaultOptions(ITbWorkTask task)
        {
            if (Factory is ITbObjectFactoryTunable tunable)
                return tunable.GetDefaultOptions(task);
            return null;
        }

        public IReadOnlyList<string> FormatOptions(string options)
        {
            if (Factory is ITbObjectFactoryTunable tunable)
                return tunable.FormatOptions(options);
            return new List<string>();
        }

        public string ClientExplainModule
        {
            get
            {
                if (Factory is ITbObjectFactoryExplain explainable)
                    return explainable.ClientExplainModule;
                return null;
            }
        }

        public bool InitFactory(IList<string> errorLog, ITbInitTask initTask)
        {
            // Only the ExTbInitTask overload is meant for this wrapper, and this interface
            // overload always throws.
            throw new InvalidOperationException("InitFactory must not be called for MarshaledObjectFactory<T>");
        }

        public ErrorLogInfo InitFactory(ExTbInitTask initTask)
        {
            try
            {
                var errorLog = new List<string>();
                PlugInTbInitTask pluginTask = PluginInitTask(initTask);
                bool success = Factory.InitFactory(errorLog, pluginTask);
                var info = new ErrorLogInfo(success, errorLog);
                return info;
            }
            catch (Exception ex)
            {
                // Any exception from building the task or from the factory becomes a failed result
                // whose log holds only the exception message, so entries already written to
                // errorLog are dropped.
                return new ErrorLogInfo(false, new List<string> { ex.Message });
            }
        }

        protected PlugInTbInitTask PluginInitTask(ExTbInitTask target)
        {
            var initTask = new PlugInTbInitTask(target, FamilyGroup);
            return initTask;
        }

        protected PluginTbWorkTask PluginWorkTask(ExTbWorkTask target)
        {
            var workTask = new PluginTbWorkTask(target, FamilyGroup);
            return workTask;
        }

        /// <summary>
        /// A null lease keeps the remoting proxy alive for as long as the host holds it, instead of
        /// letting the default lease expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
