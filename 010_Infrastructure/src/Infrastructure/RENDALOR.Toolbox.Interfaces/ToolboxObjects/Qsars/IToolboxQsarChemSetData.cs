using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.DataContainers;
using Toolbox.General.Qsars;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Qsars
{
    public interface IToolboxQsarChemSetData
    {
        QsarChemicalSetType SetType { get; }

        /// <summary>
        /// Modeller
        /// Training set of molecules
        /// Test set of molecules
        /// Calculated as Input chemical set all relevant cumulative results TO1 + ... TOX where X is number of chemicals.
        /// </summary>
        IReadOnlyList<IStructure> ChemicalSet { get;}

        /// <summary>
        /// ChemicalSet manipulation options
        /// </summary>
        IReadOnlyList<IListCreationOptions> ChemicalSetHistory { get; }

        /// <summary>
        /// Calculated descriptor for the specified ChemicalSet
        /// </summary>
        IDescriptorsDataContainer ChemSetDescriptorsData { get; }
    }
}
