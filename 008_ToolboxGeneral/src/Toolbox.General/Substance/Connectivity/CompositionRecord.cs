/*
 * Pairs one structure of type T with the quantity data inherited from BaseCompositionRecord. Min,
 * Max and UnitRangeAsText expose the real proportion range and its unit through the range
 * interface. FillKeyData writes the record as tagged text segments: only values that are present
 * get written, and then the structure appends its own key data. Composition calls it for each
 * sorted record when it builds a composition key.
 */
using System;
using System.Text;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Connectivity
{
	/// <summary>
	/// Позиция состава вещества - состоит из структуры и количественных данных 
	/// </summary>
	/// <typeparam name="T">Тип структуры</typeparam>
	/// <typeparam name="TK">Тип для единиц массовой концентрации</typeparam>
	[Serializable]
	public class CompositionRecord<T,TK> : BaseCompositionRecord<TK>, IComponentQuantity, IQuantitativeRange
		where T : BaseSubstance
	{
		private readonly T _structure;


		/// <summary>
		/// Копирование позиции состава - составная часть методики сопоставления для смесей 
		/// </summary>
		public CompositionRecord(T structure, BaseCompositionRecord<TK> quanitity)
            : base(quanitity)
		{
		    _structure = structure;
		}

		public CompositionRecord(T structure)
		{
			_structure = structure;
		}

		public CompositionRecord(T structure, DataQualifier proportionRealMinQualifier, float? proportionRealMin, DataQualifier proportionRealMaxQualifier, float? proportionRealMax, DataQualifier proportionTypicalQualifier, float? proportionTypical, TK proportionUnitTypical, TK proportionUnitReal) 
			: base(proportionRealMinQualifier, proportionRealMin, proportionRealMaxQualifier, proportionRealMax, proportionTypicalQualifier, proportionTypical, proportionUnitTypical, proportionUnitReal)
		{
			_structure = structure;
		}

		public T Component
		{
			get { return _structure; }
		}

		public virtual string UnitAsText
		{
			get
			{
				// A string unit is used as is, and any other unit goes through ToString.
				var unit = UnitTypical as string;

				return unit != null ? unit : UnitTypical.ToString();		
			}
		}

		public virtual string UnitRealAsText
		{
			get
			{
				// A string unit is used as is; a null unit gives "", and other units use ToString.
				var unit = UnitReal as string;

				return unit != null ? unit : UnitReal == null ? "" : UnitReal.ToString();
			}
		}

        /// <summary>
        /// Min and Max map to the real proportion range, not the typical proportion.
        /// </summary>
        public float? Min
        {
            get { return ProportionRealMin; }
        }

        public float? Max
        {
            get { return ProportionRealMax; }
        }

        public string UnitRangeAsText
        {
            get { return UnitRealAsText; }
        }

        public virtual string UnitTypicalAsText
		{
			get
			{
				var unit = UnitTypical as string;

				return unit != null ? unit : UnitTypical == null ? "" : UnitTypical.ToString();
			}
		}

		public void FillKeyData(StringBuilder sbuilder, Func<BaseSubstance, string> structKeySelector)
		{
			// Each segment has its own tag, so absent values simply leave their segment out. For
			// example, a real minimum of 5 with EqualTo, no other proportions, a real unit "%" and
			// no typical unit writes "PRMi5PRU%" before the component's data.
			if (ProportionRealMin.HasValue)
			{
				sbuilder.Append("PRMi");
				sbuilder.Append(ProportionRealMin);

				// The qualifier is written only when it differs from EqualTo. As a result, "=5"
				// and a plain 5 produce the same key.
				if (ProportionRealMinQualifier != DataQualifier.EqualTo)
				{
					sbuilder.Append("PRMiQ");
					sbuilder.Append(ProportionRealMinQualifier.ToText());
				}
			}
			if (ProportionRealMax.HasValue)
			{
				sbuilder.Append("PRMa");
				sbuilder.Append(ProportionRealMax);

				if (ProportionRealMaxQualifier != DataQualifier.EqualTo)
				{
					sbuilder.Append("PRMaQ");
					sbuilder.Append(ProportionRealMaxQualifier.ToText());
				}
			}
			if (ProportionTypical.HasValue)
			{
				sbuilder.Append("PT");
				sbuilder.Append(ProportionTypical);

				if (ProportionTypicalQualifier != DataQualifier.EqualTo)
				{
					sbuilder.Append("PTQ");
					sbuilder.Append(ProportionTypicalQualifier.ToText());
				}
			}
			// The units are written only when their text is non-empty, so a null unit and an
			// empty-string unit give the same key.
			if (!string.IsNullOrEmpty(UnitTypicalAsText))
			{
				sbuilder.Append("PTU");
				sbuilder.Append(UnitTypicalAsText);
			}
			if (!string.IsNullOrEmpty(UnitRealAsText))
			{
				sbuilder.Append("PRU");
				sbuilder.Append(UnitRealAsText);
			}
			
			// The structure's key data always comes last, after every quantity segment.
			Component.FillKeyData(sbuilder, structKeySelector);
		}
		
	}
}
