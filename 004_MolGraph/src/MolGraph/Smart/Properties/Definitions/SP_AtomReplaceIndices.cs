/*
 * Stores a set of atom replacement indices from 1 to 31 as bits of an AtomReplaceIndices flag
 * value. They are read and written as "~" followed by digits. Parsing adds each listed index to
 * the mask, ToString prints the key and the indices in ascending order, and matching never depends
 * on the mask.
 */
using RENDALOR.MolGraph.Declarations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        namespace Properties
        {
            public class SP_AtomReplaceIndices : SmartProperty
            {
                AtomReplaceIndices _indices;

                /// <summary>
                /// Index n sets bit 1 &lt;&lt; n. Values outside 1 to 31 are ignored, so bit 0 is
                /// never set here.
                /// </summary>
                private void AddAtomIndex(int index)
                {
                    if (index > 0 && index < 32)
                    {
                        AtomReplaceIndices bit = (AtomReplaceIndices)(1 << index);
                        _indices |= bit;
                    }
                }

                private AtomReplaceIndices ConvertIndex(int index)
                {
                    return (AtomReplaceIndices)(1 << index);
                }
                public bool Contains(int repIndex)
                {
                    return _indices.HasFlag(ConvertIndex(repIndex));
                }

                public void Remove(int repIndex)
                {
                    _indices &= ~ConvertIndex(repIndex);
                }
                public void Set(int repIndex)
                {
                    _indices |= ConvertIndex(repIndex);
                }
                public void Reset()
                {
                    _indices = AtomReplaceIndices.None;
                }

                /// <summary>
                /// Tests bits 1 up to one less than the number of declared AtomReplaceIndices
                /// values and returns the set ones in ascending order.
                /// </summary>
                public IEnumerable<int> GetAllIndices()
                {
                    List<int> indices = new List<int>();
                    int count = Enum.GetValues(typeof(AtomReplaceIndices)).Cast<AtomReplaceIndices>().Count();

                    // Bit-inspection
                    for (int i = 1; i <= count - 1; i++)
                    {
                        if (Contains(i))
                        {
                            indices.Add(i);
                        }
                    }
                    return indices;
                }


                /// <summary>
                /// Always reports a match, and CanMatch still inverts it when the property is
                /// negated.
                /// </summary>
                protected override bool CanMatchOverride(IAtom other)

                {
                    return true;
                }

                /// <summary>
                /// The base Parse has already removed the '~' key. Each capture is a single digit 1
                /// to 9, or '%' followed by two or more digits, so "12%15" gives indices 1, 2 and
                /// 15. The whole pattern is optional, so the match always succeeds and a bare "~"
                /// consumes nothing. Indices are added to the existing mask rather than replacing
                /// it. byte.Parse throws OverflowException above 255, AddAtomIndex drops 32 to 255,
                /// and Value becomes 0.
                /// </summary>
                public override bool ParseOverride(string input, out int value, out int position)

                {
                    position = 0;
                    value = 0;
                    var tmp = _regex.Match(input);
                    if (!tmp.Success)
                        return false;
                    foreach (var m in tmp.Groups["mark"].Captures)
                    {
                        string group = (m as System.Text.RegularExpressions.Capture).Value[0] == '%' ? (m as System.Text.RegularExpressions.Capture).Value.Remove(0, 1) : (m as System.Text.RegularExpressions.Capture).Value;
                        byte index = byte.Parse(group);
                        AddAtomIndex(index);
                    }
                    position = tmp.Length;
                    return true;
                }

                /// <summary>
                /// Prints the key and each set index in ascending order, with '%' before indices
                /// above 9, so 1, 2 and 15 give "~12%15". Negation and Value are not written.
                /// </summary>
                public override string ToString()
                {
                    // Never append if atom has none flags set
                    if (_indices == AtomReplaceIndices.None)
                        return "";
                    StringBuilder builder = new StringBuilder();
                    builder.Append(Key);
                    for (int i = 1; i <= 31; i++)
                    {

                        if (_indices.HasFlag((AtomReplaceIndices)(1 << i)))
                        {

                            if (i > 9)
                            {
                                builder.Append("%");
                            }
                            builder.Append(i.ToString());
                        }

                    }

                    return builder.ToString();
                }

                /// <summary>
                /// Copies only the mask, so Value and IsNegated start at their defaults.
                /// </summary>
                public override object Clone()
                {
                    SP_AtomReplaceIndices inst = new SP_AtomReplaceIndices();
                    inst._indices = _indices;
                    return inst;
                }
                /// <summary>
                /// An atom with a nonzero ChemicalClass gets a property whose Value is that class;
                /// the mask holds the class only when it lies between 1 and 31. Any other atom gets
                /// a NoDefinedProperty.
                /// </summary>
                public override ISmartProperty Determine(IConnectedAtom atom)
                {
                    if (atom.ChemicalClass != 0)
                    {
                        SP_AtomReplaceIndices prop = new SP_AtomReplaceIndices() { Value = atom.ChemicalClass };
                        prop.AddAtomIndex(atom.ChemicalClass);
                        return prop;
                    }
                    return new NoDefinedProperty();
                }
                readonly System.Text.RegularExpressions.Regex _regex = new System.Text.RegularExpressions.Regex("^((?<mark>[1-9]|%[1-9][0-9]+)+)?");
                public SP_AtomReplaceIndices() : base("~", SmartPropertyFormat.Pair)
                {
                    Category = SmartPropertyCategory.AtomReplaceIndices;
                }
            }
        }
    }
}
