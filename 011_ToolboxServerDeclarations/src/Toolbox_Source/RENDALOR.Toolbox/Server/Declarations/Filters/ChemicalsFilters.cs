/*
 * Filters chemicals against an explicit list of structures held in settings that are also a
 * chemical group. The filter returns false when the settings are of another type, meaning it does
 * not apply. Otherwise it returns true, with markedByFilter telling whether the chemical is in the
 * list.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Filters;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using Toolbox.General.ChemicalList;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;

namespace RENDALOR.Toolbox.Server.Declarations.Filters
{
    public class ExplicitChemicalsFilter: IChemicalsFilter
    {
        /// <summary>
        /// markedByFilter is assigned on both paths, and it is false whenever the return value is
        /// false.
        /// </summary>
        public bool FilterChemical(IChemicalsFilterSettings filterSettings, IStructure entryChemical, out bool markedByFilter)
        {
            if (!(filterSettings is ExplicitChemicalsFilterSettings chemicalsFilterSettings))
            {
                markedByFilter = false;
                return false;
            }

            markedByFilter = chemicalsFilterSettings.Contains(entryChemical);
            return true;
        }
    }

    public class ExplicitChemicalsFilterSettings : GeneralChemicalGroup, IChemicalsFilterSettings
    {
        private readonly List<IStructure> _chemicals = new List<IStructure>();

        /// <summary>
        /// The setter replaces the contents of the same list instance, so references already
        /// returned by the getter see the new chemicals.
        /// </summary>
        public IReadOnlyList<IStructure> Chemicals 
        {
            get => _chemicals;
            set
            {
                _chemicals.Clear();
                _chemicals.AddRange(value);
            }
        }

        public ExplicitChemicalsFilterSettings(IListCreationOptions parentListOptions, string listCaption, ChemListType listType) : base(parentListOptions, listCaption, listType, PredefinedResultProviderType.All)
        {
        }

        public bool Contains(IStructure chemical)
        {
            // A linear search using the structures' equality.
            return _chemicals.Contains(chemical);
        }
    }
}
