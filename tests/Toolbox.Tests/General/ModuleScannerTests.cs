/*
 * Checks that module loading finds a registry in an assembly marked with AssemblyToolboxModule,
 * and that loading fails when a required module has no implementation. The assembly attribute and
 * TestSmilesModuleRegistry give this assembly a single smiles interpreter, and the proxy behind it
 * answers Author and nothing else. Both facts pass AllDeclaredBut as the last argument, a list of
 * every declared server module except the smiles interpreter.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using StructureMap;
using Toolbox.General.System;
using Toolbox.General.Tools;
using Xunit;

// Marks this assembly as one that holds toolbox modules, so that ModuleScanner scans it for registries.
[assembly: AssemblyToolboxModule]

namespace Toolbox.Tests
{
    /// <summary>A smiles interpreter module that this assembly brings, registered through its own registry.</summary>
    public class TestSmilesModuleRegistry : Registry
    {
        public TestSmilesModuleRegistry()
        {
            // A named instance built by the lambda; the first fact expects exactly one instance of
            // this interface in the container.
            For<IToolboxSmilesIntepreter>().Use("test smiles interpreter", c => TestSmilesInterpreter.Create());
        }
    }

    /// <summary>Answers the "about" members of the module; no smiles work is asked of it here.</summary>
    public class TestSmilesInterpreter : DispatchProxy
    {
        public static IToolboxSmilesIntepreter Create() => DispatchProxy.Create<IToolboxSmilesIntepreter, TestSmilesInterpreter>();

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            // Author is the only member this module answers; any other call throws.
            if (targetMethod.Name == "get_Author")
                return "Toolbox.Tests";
            throw new NotSupportedException(targetMethod.Name);
        }
    }

    public class ModuleScannerTests
    {
        /// <summary>
        /// All modules declared for the server attribute, minus the one given.
        /// </summary>
        private static Type[] AllDeclaredBut(Type module) =>
            DeclaredModules.GetDeclaredModules<ToolboxServerModuleAttribute>().Where(t => t != module).ToArray();

        [Fact]
        public void G10_LoadModules_FindsTheModuleOfAMarkedAssemblyAndRegistersIt()
        {
            var container = new Container();
            var errors = new System.Collections.Generic.List<string>();
            // Errors are collected through errors.Add but not checked; the folder argument is null
            // here.
            ModuleScanner.LoadModules<ToolboxServerModuleAttribute>(container, null, errors.Add, AllDeclaredBut(typeof(IToolboxSmilesIntepreter)));

            var smiles = container.GetInstance<IToolboxSmilesIntepreter>();
            Assert.Equal("Toolbox.Tests", smiles.Author);
            // A single instance shows that the registry was applied once.
            Assert.Single(container.Model.For<IToolboxSmilesIntepreter>().Instances);
        }

        [Fact]
        public void G10_LoadModules_RequiredModuleWithoutImplementationFails()
        {
            // A fresh, empty temporary folder contains no module assemblies, so the required
            // smiles interpreter cannot be found and ToolboxModuleInitExeption is expected.
            var emptyFolder = Directory.CreateTempSubdirectory("toolbox-modules").FullName;
            try
            {
                Assert.Throws<ToolboxModuleInitExeption>(() => ModuleScanner.LoadModules<ToolboxServerModuleAttribute>(
                    new Container(), emptyFolder, null, AllDeclaredBut(typeof(IToolboxSmilesIntepreter))));
            }
            finally
            {
                // A non-recursive delete is enough because the folder stays empty.
                Directory.Delete(emptyFolder);
            }
        }
    }
}
