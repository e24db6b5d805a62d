using System;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.AddIn.SharedObjects {
    /// <summary>
    /// Object for for creation a proper <see cref="Toolbox.Docking.Api.Control.ITbCalcService"/> object for the specific
    /// calculator (<see cref="Toolbox.Docking.Api.Objects.Calculator.TbCalculatorInfo"/>).
    /// </summary>
    [Serializable]
    public sealed class FactoryLoadDescription {

        /// <summary>
        /// Folder of the calculator's configuration.
        /// </summary>
        public string ConfigFolder { get; }
        /// <summary>
        /// The name of the assembly.
        /// </summary>
        public string AssemblyName { get; }
        /// <summary>
        /// The caculator identifier.
        /// </summary>
        public TbObjectId FactoryId { get; }

        /// <summary>
        /// Creation of new description.
        /// </summary>
        /// <param name="configFolder">Config folder location - solve the existing of the folder, please.</param>
        /// <param name="assemblyName">DLL with the plugable calculator factory.</param>
        /// <param name="factoryId">Calculator identifier.</param>
        public FactoryLoadDescription(string configFolder, string assemblyName, TbObjectId factoryId) {
            // Values are stored as given, with no checks. The caller must make sure the config
            // folder exists before building the description.
            ConfigFolder = configFolder;
            AssemblyName = assemblyName;
            FactoryId = factoryId;
        }

        /// <summary>
        /// Gives the specification as text - info about the calculator creation.
        /// </summary>
        /// <returns>Details.</returns>
        public override string ToString() {
            // Uses "\n" as the separator, so the text has one field per line on every platform.
            // FactoryId is formatted through its own ToString.
            return string.Format("AssemblyName = {0}\nConfigFolder = {1}\nFactoryId = {2}", AssemblyName, ConfigFolder, FactoryId);
        }
    }
}
