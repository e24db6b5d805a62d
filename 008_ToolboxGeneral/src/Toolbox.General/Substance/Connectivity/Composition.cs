/*
 * Holds a substance composition as lists of records grouped by component type: constituents,
 * impurities and additives. It also writes the composition out as text for building keys. Records
 * go in through AddComponent or its three typed wrappers, which create the per-type list on first
 * use. Readers get read-only views through ComponentsByType. FillKeyData and FillFullData first
 * write the base composition's key data, then one block per type in the fixed order additives,
 * impurities, constituents. Each block is sorted, so the text does not follow insertion order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Chemical;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Connectivity
{
	/// <summary>
	/// Определяет состав для некоторого набора структур с выделением количественной информации
	/// </summary>
	/// <typeparam name="T">Тип структурной единицы состава</typeparam>
	/// <typeparam name="TK">Тип единиц массовой концентрации (компонента, компонентов), например, %</typeparam>
	[Serializable]
	public class Composition<T, TK>
		: BaseComposition
	  where T : BaseSubstance
	{
		protected readonly TK TypedUnit;

		private Dictionary<ComponentType, List<CompositionRecord<T,TK>>> _components;

		public Composition(TK units, float? degreeOfPurityMin, float? degreeOfPurityMax) 
			: base(degreeOfPurityMin, degreeOfPurityMax, String.Empty)
		{
			TypedUnit = units;
		    // Units text is taken from IUnitInfo.Unit or from a string TK. For any other unit
		    // type, Units keeps the empty text passed to the base constructor.
		    if (units is IUnitInfo) Units = ((IUnitInfo)units).Unit;
		    else if (units is string)
		        Units = (string)(object)units;
        }

        /// <summary> Копирование состава 
        /// </summary>
        /// <param name="composition"></param>
        public Composition(BaseComposition composition)
			: base(composition)
		{			
		}

		public Composition()
		{
		}

		public IReadOnlyDictionary<ComponentType, IReadOnlyList<CompositionRecord<T, TK>>> Components
		{
			// Builds a new dictionary on each read. Its values are the internal lists cast to
			// IReadOnlyList, not copies, so later additions show through them. With nothing added,
			// it returns an empty dictionary.
			get { return _components != null ? _components.ToDictionary(k => k.Key, y => (IReadOnlyList<CompositionRecord<T, TK>>) y.Value) : new Dictionary<ComponentType, IReadOnlyList<CompositionRecord<T, TK>>>(); }
		}

		public IEnumerable<CompositionRecord<T, TK>> AllComponents
		{
			get
			{
				// Enumerates lazily in the order constituents, additives, impurities. This differs
				// from the order used when writing key data.
				foreach (var component in Constituents)
					yield return component;
				foreach (var component in Additives)
					yield return component;
				foreach (var component in Impurities)
					yield return component;
			}
		}

		public IReadOnlyList<CompositionRecord<T,TK>> Constituents
		{
			get { return ComponentsByType(ComponentType.Constituent); }
		}

		public IReadOnlyList<CompositionRecord<T, TK>> Impurities
		{
			get { return ComponentsByType(ComponentType.Impurity); }
		}

        public IReadOnlyList<CompositionRecord<T, TK>> Additives
        {
	        get { return ComponentsByType(ComponentType.Aditive); }
        }

        /// <summary>
        /// Sums the list sizes across all types, and is 0 when nothing has been added yet.
        /// </summary>
        public int ComponentsCount => _components?.Sum(x => x.Value.Count) ?? 0;

		public TK Unit => TypedUnit;

        public void AddComponent(ComponentType cType, CompositionRecord<T, TK> component)
		{
			if (_components == null)
				_components = new Dictionary<ComponentType, List<CompositionRecord<T,TK>>>();
		    // Records are appended without any duplicate check, so adding the same record twice
		    // stores it twice.
		    if (!_components.TryGetValue(cType, out var list))
		    {
		        list = new List<CompositionRecord<T, TK>>();
		        _components.Add(cType, list);
		    }
			list.Add(component);
		}

		public void AddConstituent(CompositionRecord<T, TK> constituent)
		{
			AddComponent(ComponentType.Constituent, constituent);
		}

		public void AddImpurity(CompositionRecord<T, TK> impurity)
		{
			AddComponent(ComponentType.Impurity, impurity);
		}

		public void AddAdditive(CompositionRecord<T, TK> additive)
		{
			AddComponent(ComponentType.Aditive, additive);
		}

		public IReadOnlyList<CompositionRecord<T, TK>> ComponentsByType(ComponentType cType)
		{
			// A type with no records yields a fresh empty list, so callers never receive null.
			return _components != null && _components.TryGetValue(cType, out var components) ? components : new List<CompositionRecord<T, TK>>();
		}

		public override void FillKeyData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
		{
			base.FillKeyData(sBuilder, structKeySelector);

			// The block order is fixed, so the same records filed under different types produce
			// different text.
			FillKeyDataOfComposition(sBuilder, structKeySelector, "Additives", Additives);
			FillKeyDataOfComposition(sBuilder, structKeySelector, "Impurities", Impurities);
			FillKeyDataOfComposition(sBuilder, structKeySelector, "Constituents", Constituents);
        }

		public void FillFullData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
		{
			base.FillKeyData(sBuilder, structKeySelector);

			FillFullDataOfComposition(sBuilder, structKeySelector, "Additives", Additives);
			FillFullDataOfComposition(sBuilder, structKeySelector, "Impurities", Impurities);
			FillFullDataOfComposition(sBuilder, structKeySelector, "Constituents", Constituents);
		}

		private void FillKeyDataOfComposition(StringBuilder sbuilder, Func<BaseSubstance, string> structKeySelector, string compositionName, IEnumerable<CompositionRecord<T, TK>> composition)
		{
			// An empty or null block still writes its name. This keeps an empty additives block
			// distinguishable from a missing one in the key text.
			if (composition == null || !composition.Any())
				// смысла в хранении пустой компоненты нет
				// достаточно обозначения наименования компоненты
				sbuilder.Append(compositionName);
			else
			{
				// данный блок позволит определить композицию, то есть отсортированным перебором структуру 
				var comps = composition.OrderBy(x => x.Component.Cas.Value).
					ThenBy(x => structKeySelector(x.Component)).
					ThenBy(x => x.Component.SubstanceTypeTB).ToList();

				// Writes the block name followed by the record count. For example, two impurities
				// start the block with "Impurities2", and then each record's own key data follows.
				sbuilder.Append(compositionName);
				sbuilder.Append(comps.Count);

				foreach (var compositionloc in comps)
					compositionloc.FillKeyData(sbuilder, structKeySelector);
			}
		}

		private void FillFullDataOfComposition(StringBuilder sbuilder, Func<BaseSubstance, string> structKeySelector, string compositionName, IEnumerable<CompositionRecord<T, TK>> composition)
		{
			if (composition == null || !composition.Any())
				// смысла в хранении пустой композиции нет
				// достаточно обозначения наименования композиции
				sbuilder.Append(compositionName);
			else
			{
				// данный блок позволит определить композицию, то есть отсортированным перебором структуру 
				var comps = composition.OrderBy(x => x.Component.Cas).
					ThenBy(x => structKeySelector(x.Component)).
					ThenBy(x => x.Component.SubstanceTypeTB).ToList();

				// отображается число структур композиции - Constituants, Impurities, Additives 
				sbuilder.Append(compositionName);
				// Writes the name and count as in the key variant. It then appends only each
				// component's full data, not the record's quantities, and sorts by Cas itself
				// rather than Cas.Value.
				sbuilder.Append(comps.Count);

				foreach (var compositionloc in comps)
					compositionloc.Component.FillFullData(sbuilder, structKeySelector);
			}
		}
	}
}
