/*
 * Loads module assemblies from a folder into a StructureMap container. Then, for each module
 * interface declared with attribute T, it checks that the number of registered implementations
 * fits what the attribute expects. For each interface that has at least one implementation, it
 * resolves an instance and invokes on it every method marked with ToolboxServiceAttribute. The
 * scan must finish before the checks, because the counts are read from the container's model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Toolbox.General.Attributes;
using Toolbox.General.System;

namespace Toolbox.General.Tools
{
    public class ModuleScanner 
    {
        public static void LoadModules<T>(StructureMap.IContainer container, string folderPath = null, Action<string> logErrors = null, IEnumerable<Type> exclude = null) where T : ToolboxModuleAttribute
        {
            var declaredModules = DeclaredModules.GetDeclaredModules<T>();

            container.Configure(x => x
                .Scan(scan =>
                {
                    ModuleScanHelper.ScanDirectory(scan, folderPath,
                        delegate(Assembly assembly)
                        {
                            // Only assemblies that carry AssemblyToolboxModuleAttribute themselves
                            // are scanned. The Debug output appears only in debug builds.
                            var isToolboxService =
                                Enumerable.Any(assembly.GetCustomAttributes(typeof(AssemblyToolboxModuleAttribute),
                                    false));
                            if (isToolboxService)
                            {
                                Debug.WriteLine("Toolbox Service Discovered: " + assembly.FullName);
                            }

                            return isToolboxService;
                        }, logErrors);
                }));

            foreach (var declaredModule in declaredModules)
            {
                try
                {
                    if (exclude != null && exclude.Contains(declaredModule))
                    {
                        continue;
                    }

                    var implementations = container.Model.For(declaredModule).Instances.ToList();

                    // First throws if the type lacks attribute T. Like any failure in this loop,
                    // that is logged and then rethrown.
                    var module = declaredModule.GetCustomAttributes<T>().First();
                    if (!module.Satisfies(implementations.Count()))
                    {
                        // IToolboxUnitsModule is exempt from the count check, so it goes on
                        // loading even when Satisfies returns false.
                        if (declaredModule != typeof(IToolboxUnitsModule)) //special exception for serializetr units module
                        {
                            throw new ToolboxModuleInitExeption(string.Format(
                                "Error loading module: {0}, {1} found instances while expected {2} ",
                                module.ModuleName, implementations.Count(), module.ExpectedImplementations));
                        }
                    }

                    if (!implementations.Any()) continue;

                    var methods = declaredModule.GetMethods().Where(x => x.GetCustomAttributes<ToolboxServiceAttribute>().Any());
                    var methodInfos = methods as MethodInfo[] ?? methods.ToArray();
                    if (!methodInfos.Any()) continue;

                    var instance = container.GetInstance(declaredModule) as IToolboxModule;

                    foreach (var methodInfo in methodInfos)
                    {
                        // Each method is invoked with no arguments, so marked methods must take no
                        // parameters.
                        methodInfo.Invoke(instance, null);
                    }

                }
                catch (Exception e)
                {
                    logErrors?.Invoke(e.Message);
                    // The exception is rethrown after logging, so the first module that fails
                    // stops all later ones from loading.
                    throw;
                }
            }
        }
    }
}
