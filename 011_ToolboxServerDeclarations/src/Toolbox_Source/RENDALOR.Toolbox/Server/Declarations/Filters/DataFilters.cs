/*
 * Filters data points against an explicit list held in settings that are also a chemical group.
 * The filter returns false for settings of another type, meaning it does not apply. Otherwise it
 * returns true, with markedByFilter telling whether the data point is listed.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Filters;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using Toolbox.General.ChemicalList;
using Toolbox.General.Data;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;

namespace RENDALOR.Toolbox.Server.Declarations.Filters
{
    public class ExplicitDataFilter: IDataFilter
    {
        /// <summary>
        /// markedByFilter is false whenever the return value is false.
        /// </summary>
        public bool FilterData(IDataFilterSettings filterSettings, IScalarData entryData, out bool markedByFilter)
        {
            if (!(filterSettings is ExplicitDataFilterSettings dataFilterSettings))
            {
                markedByFilter = false;
                return false;
            }

            markedByFilter = dataFilterSettings.Contains(entryData);
            return true;
        }
    }

    public class ExplicitDataFilterSettings : GeneralChemicalGroup, IDataFilterSettings
    {
        private readonly List<IScalarData> _data = new List<IScalarData>();

        /// <summary>
        /// The setter clears and refills the same list, so earlier getter results reflect the new
        /// data.
        /// </summary>
        public IReadOnlyList<IScalarData> Data 
        {
            get => _data;
            set
            {
                _data.Clear();
                _data.AddRange(value);
            }
        }

        public ExplicitDataFilterSettings(IListCreationOptions parentListOptions, string listCaption, ChemListType listType) : base(parentListOptions, listCaption, listType, PredefinedResultProviderType.All)
        {
        }

        public bool Contains(IScalarData data)
        {
            // A linear search using the data items' equality.
            return _data.Contains(data);
        }
    }
}
