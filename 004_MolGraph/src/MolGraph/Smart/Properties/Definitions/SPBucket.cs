/*
 * Holds the SMARTS properties attached to one atom, at most one per category, and converts them
 * between text, values and atom matches. A static list of prototypes, one instance of each SP_
 * type found by reflection, serves as the catalog. Parse and the setters clone a prototype when a
 * category is first needed and update the existing instance afterwards. Getters report Undefined,
 * Key format, Parity.None or 0 when a category is absent. The text form is rebuilt by
 * concatenating each property's ToString, split by alignment into prefix and suffix.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Smart.SmartPropertyDefinitions.Properties;
using System.Text;
using System;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        /// <summary>
        ///     The SP enhance bucket class contains methods to store 
        ///     and parse current SMARTS specification information. 
        /// </summary>
        public class SmartPropertyBucket : ICloneable
        {
            /// <summary>
            /// Parse and the setters add clones of these prototypes to a bucket, not the prototypes
            /// themselves.
            /// </summary>
            private static readonly IList<ISmartProperty> RegiteredProperties;

            static SmartPropertyBucket()
            {
                RegiteredProperties = new List<ISmartProperty>();

                // Look up properties that are available in this assembly 
                var existingProperties = Assembly.GetAssembly(typeof(SmartPropertyBucket)).GetTypes().Where(type => type.Name.StartsWith("SP_") && type.GetInterface(typeof(ISmartProperty).FullName) != null);
                // Each matching type is instantiated through its parameterless constructor, and
                // the list follows the order in which reflection returns the types.
                foreach (var property in existingProperties)
                {
                    RegiteredProperties.Add(Activator.CreateInstance(property) as ISmartProperty);
                }
            }

            private IList<ISmartProperty> Properties { get; set; }

            private SmartPropertyCategory Categorize(string input)
            {
                var uniprop = RegiteredProperties.FirstOrDefault(x => x.CanParse(input));
                return uniprop?.Category ?? SmartPropertyCategory.None;

            }
            private ISmartProperty CreatePropertyFromCategory(SmartPropertyCategory category)
            {
                // Returns a fresh clone of the first prototype of that category, or null when none
                // is registered.
                return RegiteredProperties.FirstOrDefault(x => x.Category == category)?.Clone() as ISmartProperty;
            }

            /// <summary>
            /// Only prototypes whose Alignment is listed in wheretoSearch are tried, and with none,
            /// position stays 0. Each pass takes the first candidate whose CanParse accepts the
            /// remaining text, so overlapping keys are resolved by prototype order. position ends
            /// at the first character that no candidate accepts, or at the end of the input.
            /// </summary>
            public void Parse(string input, out int position, params SmartPropertyAlignment[] wheretoSearch)
            {
                position = 0;
                var candidates = RegiteredProperties.Where(x => wheretoSearch.Contains(x.Alignment)).ToList();
                if (!candidates.Any())
                    return;
                while (true)
                {
                    var cur = input.Substring(position);
                    if (cur == string.Empty)
                        break;
                    var uniprop = candidates.FirstOrDefault(x => x.CanParse(cur));
                    if (uniprop == null)
                        break;
                    ISmartProperty prop;
                    int pos;
                    
                    // If atom does not contain same property parse and add it otherwise replace previous
                    if ((prop = FindPropertyByCategory(uniprop.Category)) == null)
                    {
                        // A category not yet present is parsed into a new clone. If that parse
                        // fails, an InvalidOperationException is thrown.
                        uniprop = uniprop.Clone() as ISmartProperty;
                        if (!uniprop.Parse(cur, out pos))
                            throw new InvalidOperationException();
                        Properties.Add(uniprop);
                    }
                    else
                        prop.Parse(cur, out pos);
                    position += pos;
                }
            }

            /// <summary>
            /// Relies on the one-per-category rule that Parse and the setters keep. If the list
            /// constructor supplies duplicates, the first one wins.
            /// </summary>
            public ISmartProperty FindPropertyByCategory(SmartPropertyCategory category)
            {
                return Properties.FirstOrDefault(x => x.Category == category);
            }

            /// <summary>
            /// Undefined stands for an absent category, the same value that SetPropertyValue treats
            /// as a removal.
            /// </summary>
            public int GetPropertyValue(SmartPropertyCategory category)
            {
                var prop = FindPropertyByCategory(category);
                if (prop == null) return SmartProperty.Undefined;
                return prop.Value;
            }

            public SmartPropertyFormat GetPropertyFormat(SmartPropertyCategory category)
            {
                var prop = FindPropertyByCategory(category);
                if (prop == null)
                    return SmartPropertyFormat.Key;
                return prop.Format;
            }
            /// <summary>
            /// Setting Undefined removes the property. Any other value updates the existing
            /// instance or adds a clone of the prototype, and a category with no prototype is
            /// ignored. Example: setting Aromatic to 1 adds or updates it and then removes any
            /// Aliphatic entry, and the reverse holds. The nested call takes the removal branch, so
            /// it does not recurse further.
            /// </summary>
            public void SetPropertyValue(SmartPropertyCategory category, int value)
            {
                var prop = FindPropertyByCategory(category);

                if (value != SmartProperty.Undefined)
                {
                    if (prop == null)
                    {
                        prop = CreatePropertyFromCategory(category);
                        if (prop == null)
                            return;
                        Properties.Add(prop);
                    }
                    prop.Value = value;

                    if (category == SmartPropertyCategory.Aromatic)
                    {
                        SetPropertyValue(SmartPropertyCategory.Aliphatic, SmartProperty.Undefined);
                    }

                    if (category == SmartPropertyCategory.Aliphatic)
                    {
                        SetPropertyValue(SmartPropertyCategory.Aromatic, SmartProperty.Undefined);
                    }
                }
                else
                {
                    if (prop != null)
                    {
                        Properties.Remove(prop);
                    }
                }
            }


            public bool CanBeNegated(SmartPropertyCategory category)
            {
                // Reads the flag from the prototype, not from this bucket's own instance.
                var prop = RegiteredProperties.FirstOrDefault(x => x.Category == category);
                return prop.CanBeNegated;
            }
            /// <summary>
            /// Does nothing when the category is absent; it never adds a property.
            /// </summary>
            public void SetPropertyNegated(SmartPropertyCategory category, bool isNegated)
            {
                var prop = FindPropertyByCategory(category);
                if (prop != null)
                {
                    prop.IsNegated = isNegated;
                }
            }

            public bool IsPropertyNegated(SmartPropertyCategory category)
            {
                var prop = FindPropertyByCategory(category);
                return prop?.IsNegated ?? false;
            }
            
            /// <summary>
            /// Tokens come out in insertion order, one per property, and a property may render as
            /// an empty string.
            /// </summary>
            public IEnumerable<string> GetPropertyTokens()
            {
                return Properties.Select(x=>x.ToString());
            }
           
            public Declarations.AtomQualifiers.Parity GetChiralityInfo()
            {
                var prop = FindPropertyByCategory(SmartPropertyCategory.Chirality) as SP_Chirality;
                if (prop == null)
                    return Declarations.AtomQualifiers.Parity.None;
                return prop.GetParity();
            }

            /// <summary>
            /// Parity.None removes the chirality property. Any other parity adds one from the
            /// prototype if needed and initialises it through InitFromParity.
            /// </summary>
            public void SetChiralityInfo(Declarations.AtomQualifiers.Parity parity)
            {
                var prop = FindPropertyByCategory(SmartPropertyCategory.Chirality) as SP_Chirality;
                if (parity != Declarations.AtomQualifiers.Parity.None)
                {
                    if (prop == null)
                    {
                        prop = CreatePropertyFromCategory(SmartPropertyCategory.Chirality) as SP_Chirality;
                        Properties.Add(prop);
                    }
                    prop.InitFromParity(parity);
                }
                else
                {
                    if (prop != null)
                    {
                        Properties.Remove(prop);
                    }
                }
            }

            /// <summary>
            /// Concatenates the BeforeElementIdentity properties in insertion order, and GetSuffix
            /// does the same for AfterElementIdentity. Properties with any other alignment appear
            /// in neither.
            /// </summary>
            public string GetPrefix()
            {
                StringBuilder builder = new StringBuilder();
                foreach (var prop in Properties.Where(x => x.Alignment == SmartPropertyAlignment.BeforeElementIdentity))
                {
                    builder.Append(prop.ToString());
                }
                var copy = builder.ToString();
                return copy;
            }

            public string GetSuffix()
            {
                
                StringBuilder builder = new StringBuilder();

                foreach (var prop in Properties.Where(x=>x.Alignment == SmartPropertyAlignment.AfterElementIdentity))
                {
                    builder.Append(prop.ToString());
                }
                var copy = builder.ToString();
                return copy;
            }
            public int GetIntParity()
            {
                var prop = FindPropertyByCategory(SmartPropertyCategory.Chirality) as SP_Chirality;
                if (prop == null)
                    return 0;
                return prop.GetIntParity();
            }

            /// <summary>
            /// Asks the chirality prototype, so the answer does not depend on this bucket's
            /// contents. Without a prototype, every Parity enum value is returned.
            /// </summary>
            public IEnumerable<Declarations.AtomQualifiers.Parity> GetParityList()
            {
                var prop = RegiteredProperties.FirstOrDefault(x => x.Category == SmartPropertyCategory.Chirality) as SP_Chirality;
                if (prop == null)
                    return Enum.GetValues(typeof(Declarations.AtomQualifiers.Parity)).Cast<Declarations.AtomQualifiers.Parity>();
                return prop.GetParityList();
            }

            /// <summary>
            /// Every property must match, so an empty bucket matches any atom.
            /// </summary>
            public bool CanMatch(IAtom other)
            {
                return Properties.All(x => x.CanMatch(other));
            }

            /// <summary>
            /// Tests each prototype's category against the flag set with HasFlag. The shared
            /// prototypes themselves are returned, not clones.
            /// </summary>
            public static IReadOnlyList<ISmartProperty> Select(SmartPropertyCategory categories)
            {
                List<ISmartProperty> list = new List<ISmartProperty>();

                foreach (ISmartProperty prop in RegiteredProperties)
                {
                    if (categories.HasFlag(prop.Category))
                        list.Add(prop);
                }

                return list;
            }

            public bool HasAnyExoticProperties()
            {
                var exoticSet = new SmartPropertyCategory[]
                {
                    SmartPropertyCategory.AtomReplaceIndices,
                    SmartPropertyCategory.Charge,
                    SmartPropertyCategory.Chirality,
                    SmartPropertyCategory.ImplicitHCount,
                    SmartPropertyCategory.TotalHCount,
                    SmartPropertyCategory.RingConnectivity,
                    SmartPropertyCategory.RingMembership,
                    SmartPropertyCategory.RingSize,
                    SmartPropertyCategory.Valence
                };
                // True when any property falls in the listed categories, such as charge,
                // chirality, hydrogen counts, ring data or valence.
                return Properties.Any(x => exoticSet.Contains(x.Category));
            }
            public bool HasAnyOf(params SmartPropertyCategory[] categories)
            {
                return Properties.Any(x => categories.Contains(x.Category));
            }
             


            public int ConsumedH
            {
                get
                {
                    // Gives the largest ConsumedH among the properties. The empty check is needed
                    // because Max throws on an empty sequence.
                    return Properties.Count == 0 ? 0 : Properties.Max(prop => prop.ConsumedH);
                }
            }
            
            public int Count => Properties.Count;

            public SmartPropertyBucket()
            {
                Properties = new List<ISmartProperty>();
            }

            /// <summary>
            /// Copies the sequence into a new list but keeps the same property objects.
            /// </summary>
            public SmartPropertyBucket(IEnumerable<ISmartProperty> properties)
            {
                Properties = properties.ToList();
            }

            /// <summary>
            /// Builds a new list in which each property is copied through its own Clone.
            /// </summary>
            public object Clone()
            {
                SmartPropertyBucket bucket = new SmartPropertyBucket();
                foreach (var prop in Properties)
                {
                    bucket.Properties.Add(prop.Clone() as ISmartProperty);
                }

                return bucket;
            }
        }

    }
}
