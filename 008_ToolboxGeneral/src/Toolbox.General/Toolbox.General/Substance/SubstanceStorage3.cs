/*
 * Serialises substances to JSON and back through a Newtonsoft JsonConverter. WriteJson wraps the
 * output in an object holding "version" and "substance", and delegates the substance body to
 * SubstanceWriterV1. SubstanceWriterV1 writes the substance, its identifiers, names and
 * composition, recursing into component substances. ReadJson takes the "substance" object and
 * hands it to SubstanceReader, whose keys match those written here. Callers supply delegates that
 * turn a substance into SMILES text and a unit into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Toolbox.General.ChemId;
using Toolbox.General.Data;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.Id;

namespace Toolbox.General.Substance.Storage
{

	/// <summary>
	/// Holds the shared JSON writer, serializer and conversion delegates. Subclasses emit a
	/// substance through WriteSubstance, which must be called at a point where a JSON value is
	/// expected.
	/// </summary>
	public abstract class SubstanceWriter<T,SMI,UNIT> where T:AbstractSubstance<SMI,UNIT>
	{
		protected JsonWriter Writer;
		protected JsonSerializer Serializer;
	protected Func<T, string> SmilesExtractor;
		protected Func<UNIT, string> UnitExtractor;

	public int Version { get; protected set; }
		public SubstanceWriter(JsonWriter writer, JsonSerializer serializer, Func<T,string> smilesExtractor, Func<UNIT, string> unitExtractor)
		{
			Writer = writer;
			Serializer = serializer;
			SmilesExtractor = smilesExtractor;
			UnitExtractor = unitExtractor;
		}

		/// <summary>
		/// A null value writes nothing. A value type is never null, so it is always written; for
		/// example, an int 0 is written as 0. When a converter is given, empty or null text also
		/// suppresses the property.
		/// </summary>
		protected void WriteProperty<PROP>(string label, PROP prop, Func<PROP, string> toString = null)
		{
			if (prop == null) return;
				
				if (toString!=null)
				{
					string str = toString(prop);
					if (string.IsNullOrEmpty(str)) return;

					Writer.WritePropertyName(label);
					Serializer.Serialize(Writer, str);
					
				}
				else
				{
					
						Writer.WritePropertyName(label);
						Serializer.Serialize(Writer, prop);
				}
				
			

		}

		/// <summary>
		/// None writes nothing. Any other qualifier is written as its ToText text.
		/// </summary>
		protected void WriteQualifier(string label, DataQualifier prop)
		{
			if (prop== DataQualifier.None) return;

				string str = DataQualifierExtensions.ToText(prop);

				
				Writer.WritePropertyName(label);
				Serializer.Serialize(Writer, str);



		}

		public abstract void WriteSubstance(T substance);
	}
	public class SubstanceJsonConverter<T, SMI, UNIT> : JsonConverter, ISimpleSubstanceChecker where T : AbstractSubstance<SMI, UNIT>
	{
		protected Func<T, string> SmilesExtractor;
		protected Func<UNIT, string> UnitExtractor;
	

		public SubstanceJsonConverter(Func<T, string> smilesExtractor, Func<UNIT, string> unitExtractor)
		{
			SmilesExtractor = smilesExtractor;
			UnitExtractor = unitExtractor;
		}
		public bool IsSubstance(string json)
		{
			return new SimpleSubstanceChecker().IsSubstance(json);
			
		}
		/// <summary>
		/// InputSubstance is accepted as well as T because ReadJson always returns an
		/// InputSubstance.
		/// </summary>
		public override bool CanConvert(Type objectType)  
		{
			var cond = typeof(T).IsAssignableFrom(objectType) || objectType == typeof(InputSubstance);
			
			return cond;
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{

			JObject obj = JObject.Load(reader);

			// Throws if "version" is absent, since SelectToken then returns null.
			int version= obj.SelectToken("version").Value<int>();
			SubstanceReader reader2 = new SubstanceReader();
			JObject subsJobj = obj.SelectToken("substance") as JObject;
			var substance = reader2.Read(subsJobj);

			return substance;

		}

		
		/// <summary>
		/// Output shape: {"version": 1, "substance": {...}}. A value that is not a T throws
		/// ArgumentException.
		/// </summary>
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			T substance = value as T;
			if (substance == null) throw new ArgumentException();
			var substanceWriter = new SubstanceWriterV1<T, SMI, UNIT>(writer, serializer, SmilesExtractor, UnitExtractor);

			writer.WriteStartObject();
			writer.WritePropertyName("version");
			writer.WriteValue(substanceWriter.Version);
				writer.WritePropertyName("substance");
			substanceWriter.WriteSubstance(substance);

			writer.WriteEndObject();

		}




	}

	/// <summary>
	/// Sets Version to 1, which WriteJson writes beside the substance.
	/// </summary>
	public class SubstanceWriterV1<T,SMI,UNIT>:SubstanceWriter<T,SMI,UNIT> where T:AbstractSubstance<SMI,UNIT>
	{
		public SubstanceWriterV1(JsonWriter writer, JsonSerializer serializer, Func<T,string> smilesExtractor, Func<UNIT, string> unitExtractor) : base(writer, serializer, smilesExtractor, unitExtractor)
			{
			Version = 1;
			}
		/// <summary>
		/// Key names match those read by SubstanceReader.ReadComponent. The nested component is
		/// cast to T, so a component of another substance type throws InvalidCastException.
		/// </summary>
		protected void WriteComponent(CompositionRecord<AbstractSubstance<SMI, UNIT>, UNIT> record)
		{

			Writer.WriteStartObject();
			WriteProperty("min_value", record.Min);
			WriteProperty("min_qualifier", record.MinQualifier, x => x.ToText());
			WriteProperty("max_value", record.Max);
			WriteProperty("max_qualifier", record.MaxQualifier, x => x.ToText());
			WriteProperty("unit", record.UnitRealAsText);
			WriteProperty("typical_value", record.TypicalValue);
			WriteProperty("typical_qualifier", record.TypicalQualifier, x => x.ToText());
			WriteProperty("typical_unit", record.UnitTypicalAsText);

			Writer.WritePropertyName("substance");
			WriteSubstance((T)record.Component);
			Writer.WriteEndObject();
		}

		/// <summary>
		/// Writes the array even when the list is empty. WriteComposition avoids that by checking
		/// the count first.
		/// </summary>
		protected void WriteComponents(string label, IReadOnlyList<CompositionRecord<AbstractSubstance<SMI, UNIT>, UNIT>> component)
		{
			Writer.WritePropertyName(label);
			Writer.WriteStartArray();
			foreach (var rec in component)
			{
				WriteComponent(rec);
			}
			Writer.WriteEndArray();

		}

		protected void WriteComposition(Composition<AbstractSubstance<SMI, UNIT>, UNIT> composition)
		{
			Writer.WritePropertyName("composition");
			Writer.WriteStartObject();

			
			WriteProperty("max", composition.DegreeOfPuritiMax);
			WriteProperty("min", composition.DegreeOfPuritiMin);
			WriteProperty("unit", composition.UnitAsText);


			// Empty or null lists are omitted, and the reader treats a missing array as "no
			// components".
			if (composition.Constituents!=null && composition.Constituents.Count>0)
			{
				WriteComponents("constituents", composition.Constituents);
			}

			if (composition.Additives != null && composition.Additives.Count > 0)
			{
				WriteComponents("additives", composition.Additives);
			}

			if (composition.Impurities != null && composition.Impurities.Count > 0)
			{
				WriteComponents("impurities", composition.Impurities);
			}



			
			Writer.WriteEndObject();
		}

		/// <summary>
		/// Always writes the "chemical_names" object, possibly empty. Each name is written only
		/// when non-empty, and the synonyms array is written only when at least one synonym exists.
		/// </summary>
		public void WriteSubstanceNames(IChemicalNames names)
		{
			Writer.WritePropertyName("chemical_names");
			Writer.WriteStartObject();
			if (!string.IsNullOrEmpty(names.ChemicalName))
				WriteProperty("name", names.ChemicalName);
			if (!string.IsNullOrEmpty(names.IupacName))
				WriteProperty("iupac_name", names.IupacName);

			if (names.Synonims.Any())
			{
				Writer.WritePropertyName("synonyms");
				Writer.WriteStartArray();
				foreach (var synonym in names.Synonims)
				{
					Writer.WriteValue(synonym);
				}
				Writer.WriteEndArray();

			}

			Writer.WriteEndObject();


		}
		

		/// <summary>
		/// Both arrays are always written, even when empty.
		/// </summary>
		public void WriteSubstanceIdentifiers(IIdCollection ids)
		{
			Writer.WritePropertyName("identifiers");
			Writer.WriteStartObject();

			Writer.WritePropertyName("numerical");
			Writer.WriteStartArray();
			foreach (var id in ids.IntegerIds)
			{
				Writer.WriteStartObject();

				WriteProperty("id", id.Name);
				// Integer values are written as strings, so 50000 becomes "50000". The reader
				// turns the string back into an integer with int.Parse.
				WriteProperty("value", id.Value, x => x.ToString());

				Writer.WriteEndObject();
			}
			Writer.WriteEndArray();

			Writer.WritePropertyName("textual");
			Writer.WriteStartArray();
			foreach (var id in ids.StringIds)
			{
				Writer.WriteStartObject();

				WriteProperty("id", id.Name);
				WriteProperty("value", id.Value);

				Writer.WriteEndObject();
			}
			Writer.WriteEndArray();




			Writer.WriteEndObject();
		}




		/// <summary>
		/// Writes substance_id, identifiers, smiles, substance_type, names and composition in that
		/// order. SubstanceReader does not read substance_id.
		/// </summary>
		public override void WriteSubstance(T substance)
		{


			Writer.WriteStartObject();

			WriteProperty("substance_id", substance.Hash);
			WriteSubstanceIdentifiers(substance.SubstanceIDs);



			var smiles = SmilesExtractor(substance);
			WriteProperty("smiles", smiles);
			// The type is written by enum member name, which the reader parses with Enum.Parse
			// into InputSubstanceType, so the member names must match.
			WriteProperty("substance_type", substance.SubstanceTypeTB.ToString());
			if (substance is IChemicalNames)
			{
				WriteSubstanceNames(substance as IChemicalNames);
			}

			// A substance without components gets no "composition" key. The reader then leaves its
			// composition unset.
			if (substance.ComponentsCount>0)
			{
				WriteComposition(substance.Composition);
			}

			Writer.WriteEndObject();

		}





	}


}
