/*
 * Loads every .dll in a folder and hands the ones accepted by an optional filter to a StructureMap
 * assembly scanner. After that it tells the scanner to look for registries.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using StructureMap.Graph;

namespace Toolbox.General.Tools
{
    public class ModuleScanHelper
    {
        public static void ScanDirectory(IAssemblyScanner scanner, string folderPath = null,
            Predicate<Assembly> filter = null, Action<string> logErrors = null)
        {
            // When no folder is given, the folder of the assembly that contains this code is used.
            string assemblySource = folderPath ??
                                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // EndsWith is case-sensitive here, so a file ending in upper-case .DLL is not picked
            // up.
            var libs = Directory.GetFiles(assemblySource)
                                .Where(file => file.EndsWith(".dll"))
                                // INCHI library is not a .Net Fx assembly
                                // Cannot be loaded this way
                                .Where(file => !file.EndsWith(".resources.dll") && !file.EndsWith("libinchi.dll"));
            
            foreach (var lib in libs)
            {
                try
                {
                    var assembly = Assembly.LoadFile(lib);

                    if (filter == null || filter(assembly))
                    {
                        scanner.Assembly(assembly);
                    }
                }
                catch (Exception ex)
                {
                    // If one file fails to load or to pass the filter, it is reported and skipped
                    // so the rest still load. With no logger, the failure is dropped silently.
                    logErrors?.Invoke(ex.Message);
                }
            }

            scanner.LookForRegistries();
        }
    }
}
