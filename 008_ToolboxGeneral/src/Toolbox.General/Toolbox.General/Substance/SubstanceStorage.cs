/*
 * Rebuilds an InputSubstance from the JSON object produced for a substance. Every lookup goes
 * through ReadValue, which returns a ReadResut whose IsOk flag tells whether the key was present.
 * ReadSubstance fills the SMILES string and substance type, then identifiers, then names, then an
 * optional composition. Each composition component carries a nested "substance" object that is
 * read by ReadSubstance again, so components can nest to any depth.
 */
using System;
using System.Linq;
using RENDALOR.UoM.StandardDefinition;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Toolbox.General.Data;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.Id;


namespace Toolbox.General.Substance.Storage
{
	public class SubstanceReader
	{
		public int Version;

		public InputSubstance Read(JObject obj)
		{
			return ReadSubstance(obj);
		}


		/// <summary>
		/// A missing qualifier key gives DataQualifier.None. Otherwise the text is parsed by
		/// DataQualifierExtensions.FromString.
		/// </summary>
		private DataQualifier ProecessQualfier(ReadResut<string> qual)
		{
			if (qual.IsOk)
			{
				return DataQualifierExtensions.FromString(qual.Result);
			}
			return DataQualifier.None;
		}

		/// <summary>
		/// Missing numeric or unit keys leave Result at its default, null, so those fields of the
		/// record are null.
		/// </summary>
		private CompositionRecord<AbstractSubstance<string,string>, string> ReadComponent(JObject obj)
		{
			var min_value= ReadValue<float?>(obj, "min_value");
			var min_qualStr = ReadValue<string>(obj, "min_qualifier");
			DataQualifier min_qual = ProecessQualfier(min_qualStr);
			var max_value = ReadValue<float?>(obj, "max_value");
			var max_qualStr = ReadValue<string>(obj, "max_qualifier");
			DataQualifier max_qual = ProecessQualfier(max_qualStr);
			var unit = ReadValue<string>(obj, "unit");

			var typ_value = ReadValue<float?>(obj, "typical_value");
			var typ_qualStr = ReadValue<string>(obj, "typical_qualifier");
			DataQualifier typ_qual = ProecessQualfier(typ_qualStr);
			var typ_unit = ReadValue<string>(obj, "typical_unit");

			// The nested substance goes back through ReadSubstance, so a component may carry
			// identifiers, names and a composition of its own.
			var subs = ReadValue<JObject>(obj, "substance");
			var substance = ReadSubstance(subs.Result);

			
			var component = new CompositionRecord<AbstractSubstance<string, string>, string>(substance, min_qual, min_value.Result, max_qual, max_value.Result, typ_qual, typ_value.Result, typ_unit.Result, unit.Result);
			
			return component;
		}
		/// <summary>
		/// When the array key is absent, nothing is added. Otherwise components are added in array
		/// order under the given type.
		/// </summary>
		private void ReadAndAddComponents(ComponentType compType,ReadResut<JArray> jarr, InputSubstance substance)
		{
			if (!jarr.IsOk) return;
				

			foreach (var component in jarr.Result)
		{
				CompositionRecord<AbstractSubstance<string, string>, string> comp = 
					ReadComponent(component as JObject);
			substance.Composition.AddComponent(compType, comp);
		}


		}

		private void ReadComposition(JObject obj, InputSubstance substance)
		{
			var max = ReadValue<float?>(obj, "max");
			var min = ReadValue<float?>(obj, "min");
			var unit = ReadValue<string>(obj, "unit");
			// The composition is created before any component is added, because
			// ReadAndAddComponents writes into substance.Composition. Unit, min and max may each
			// be null.
			substance.Composition = new Composition<AbstractSubstance<string, string>, string>(unit.Result, min.Result, max.Result);

			var constituents = ReadValue<JArray>(obj, "constituents");
			var additives = ReadValue<JArray>(obj, "additives");
			var impurities = ReadValue<JArray>(obj, "impurities");

			ReadAndAddComponents (ComponentType.Constituent, constituents, substance);
			ReadAndAddComponents (ComponentType.Aditive, additives, substance);
			ReadAndAddComponents (ComponentType.Impurity, impurities, substance);
		}

		/// <summary>
		/// An entry lacking either "id" or "value" is skipped without error.
		/// </summary>
		private void ProcessIdentifiers(JArray identifiers, Action<string,string> process)
		{
			foreach (var id in identifiers)
			{
				var name = ReadValue<string>(id as JObject, "id");
				var value = ReadValue<string>(id as JObject, "value");

				if (name.IsOk && value.IsOk)
					process( name.Result, value.Result);

			}

		}

		private void ReadSubstanceNames(JObject obj, InputSubstance substance)
		{
			var names = ReadValue<JObject>(obj, "chemical_names");

			if (!names.IsOk)
				return;


			var chemName = ReadValue<string>(names.Result, "name");
			if (chemName.IsOk)
				substance.Names.ChemicalName = chemName.Result;
			var iupacName = ReadValue<string>(names.Result, "iupac_name");
			if (iupacName.IsOk)
				substance.Names.IupacName = iupacName.Result;

			var synonyms = ReadValue<JArray>(names.Result, "synonyms");
			if (synonyms.IsOk)
			{
				foreach (var s in synonyms.Result)
				{
					var name = s.ToString();
					substance.Names.AddSynonim(name);
				}

			}
		}

		private void ReadIdentifiers(JObject obj, InputSubstance substance)
		{
			var ids = ReadValue<JObject>(obj, "identifiers");
			if (!ids.IsOk)
				return;

			var numerical = ReadValue<JArray>(ids.Result, "numerical");
			if (numerical.IsOk)
				ProcessIdentifiers(numerical.Result, 
					(name, value) =>
					{
						// int.Parse throws FormatException when a numerical value is not an
						// integer, for example "12a".
						substance.AddIntId(name,int.Parse(value));
					}
					);
			

			var textual = ReadValue<JArray>(ids.Result, "textual");
			if (textual.IsOk)
			ProcessIdentifiers(textual.Result,
					(name, value) =>
					{
						substance.AddStringId(name, value);
					}
					);
		}



		/// <summary>
		/// Field order follows the writer: SMILES and type, then identifiers, then names, then
		/// composition. Sections whose keys are absent are left untouched.
		/// </summary>
		private InputSubstance ReadSubstance(JObject obj)
		{
			var smiles = ReadValue<string>(obj, "smiles");
			var subsTypeStr = ReadValue<string>(obj, "substance_type");
			// A missing "smiles" key becomes an empty string.
			var substance = new InputSubstance(0,string.Empty,smiles.Result??"");
			if (subsTypeStr.Result != null)
				substance.SubstanceType =(InputSubstanceType) Enum.Parse(typeof(InputSubstanceType), subsTypeStr.Result);
			ReadIdentifiers(obj, substance);
			ReadSubstanceNames(obj, substance);
			var comp = ReadValue<JObject>(obj, "composition");
			if (comp.IsOk)
			{
				ReadComposition(comp.Result, substance);
					
			}


			return substance;
		}

		/// <summary>
		/// A key present with a JSON null still yields IsOk true, with a default Result.
		/// </summary>
		protected ReadResut<T> ReadValue<T>(JObject obj, string label)
		{
			// contains white space, use [''] syntax for subscript
			if (label.Any(x => char.IsWhiteSpace(x)))
			{
				// For example, "chemical names" becomes "['chemical names']" before SelectToken.
				label = "['" + label + "']";
			}

			var token = obj.SelectToken(label);

			if (token==null) return new ReadResut<T>();

			T val = token.Value<T>();
			ReadResut<T> res = new ReadResut<T>() { IsOk = true, Result = val };
			return res;
		}


		/// <summary>
		/// A new instance means "not found": IsOk is false and Result is default.
		/// </summary>
		public class ReadResut<T>
		{
			public ReadResut()
			{
				IsOk = false;
			}


			public bool IsOk { get; set; }

			public T Result { get; set; }
		}

	}



}
