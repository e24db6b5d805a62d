/*
 * Maps chemical elements to their full English names and tests an element against a set of
 * candidates. The name table is keyed by atomic number 1 to 118. It is built once on first demand
 * through a Lazy wrapper and then shared by every call to GetFullElementName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Extensions
{
    public static class ChemicalElementExtensions
    {
        /// <summary>
        /// A Lazy&lt;T&gt; given only a factory uses its thread-safe default mode, so concurrent
        /// first callers still cause a single Init run and all see the same dictionary. Nothing
        /// here writes to it afterward.
        /// </summary>
        private static readonly Lazy<Dictionary<int, string>> ElementNamesDictionary = new Lazy<Dictionary<int, string>>(Init); 

        /// <summary>
        /// Keys are plain integers rather than ChemicalElement values, so lookups depend on the
        /// enum's underlying values matching these numbers.
        /// </summary>
        private static Dictionary<int, string> Init()
        {
            return new Dictionary<int, string>()
            {
                {1, "Hydrogen"},
                {2, "Helium"},
                {3, "Lithium"},
                {4, "Beryllium"},
                {5, "Boron"},
                {6, "Carbon"},
                {7, "Nitrogen"},
                {8, "Oxygen"},
                {9, "Fluorine"},
                {10, "Neon"},
                {11, "Sodium"},
                {12, "Magnesium"},
                {13, "Aluminium"},
                {14, "Silicon"},
                {15, "Phosphorus"},
                {16, "Sulfur"},
                {17, "Chlorine"},
                {18, "Argon"},
                {19, "Potassium"},
                {20, "Calcium"},
                {21, "Scandium"},
                {22, "Titanium"},
                {23, "Vanadium"},
                {24, "Chromium"},
                {25, "Manganese"},
                {26, "Iron"},
                {27, "Cobalt"},
                {28, "Nickel"},
                {29, "Copper"},
                {30, "Zinc"},
                {31, "Gallium"},
                {32, "Germanium"},
                {33, "Arsenic"},
                {34, "Selenium"},
                {35, "Bromine"},
                {36, "Krypton"},
                {37, "Rubidium"},
                {38, "Strontium"},
                {39, "Yttrium"},
                {40, "Zirconium"},
                {41, "Niobium"},
                {42, "Molybdenum"},
                {43, "Technetium"},
                {44, "Ruthenium"},
                {45, "Rhodium"},
                {46, "Palladium"},
                {47, "Silver"},
                {48, "Cadmium"},
                {49, "Indium"},
                {50, "Tin"},
                {51, "Antimony"},
                {52, "Tellurium"},
                {53, "Iodine"},
                {54, "Xenon"},
                {55, "Caesium"},
                {56, "Barium"},
                {57, "Lanthanum"},
                {58, "Cerium"},
                {59, "Praseodymium"},
                {60, "Neodymium"},
                {61, "Promethium"},
                {62, "Samarium"},
                {63, "Europium"},
                {64, "Gadolinium"},
                {65, "Terbium"},
                {66, "Dysprosium"},
                {67, "Holmium"},
                {68, "Erbium"},
                {69, "Thulium"},
                {70, "Ytterbium"},
                {71, "Lutetium"},
                {72, "Hafnium"},
                {73, "Tantalum"},
                {74, "Tungsten"},
                {75, "Rhenium"},
                {76, "Osmium"},
                {77, "Iridium"},
                {78, "Platinum"},
                {79, "Gold"},
                {80, "Mercury"},
                {81, "Thallium"},
                {82, "Lead"},
                {83, "Bismuth"},
                {84, "Polonium"},
                {85, "Astatine"},
                {86, "Radon"},
                {87, "Francium"},
                {88, "Radium"},
                {89, "Actinium"},
                {90, "Thorium"},
                {91, "Protactinium"},
                {92, "Uranium"},
                {93, "Neptunium"},
                {94, "Plutonium"},
                {95, "Americium"},
                {96, "Curium"},
                {97, "Berkelium"},
                {98, "Californium"},
                {99, "Einsteinium"},
                {100, "Fermium"},
                {101, "Mendelevium"},
                {102, "Nobelium"},
                {103, "Lawrencium"},
                {104, "Rutherfordium"},
                {105, "Dubnium"},
                {106, "Seaborgium"},
                {107, "Bohrium"},
                {108, "Hassium"},
                {109, "Meitnerium"},
                {110, "Darmstadtium"},
                {111, "Roentgenium"},
                {112, "Copernicium"},
                {113, "Ununtrium"},
                {114, "Flerovium"},
                {115, "Ununpentium"},
                {116, "Livermorium"},
                {117, "Ununseptium"},
                {118, "Ununoctium"}
            };
        }

        /// <summary>
        /// True when element equals any of the given values. With no arguments the params array is
        /// empty and the result is false.
        /// </summary>
        public static bool IsEither(this ChemicalElement element, params ChemicalElement[] elements)
        {
            return elements.Any(x => x == element);
        }

        /// <summary>
        /// Falls back to the enum's ToString when the cast value has no table entry, for example a
        /// value above 118, so a missing key never throws. For an undefined enum value ToString
        /// yields the number itself.
        /// </summary>
        public static string GetFullElementName(this ChemicalElement element)
        {
            // Reading Value runs Init on the first call only; later calls reuse the same table.
            Dictionary<int, string> dic = ElementNamesDictionary.Value;
            int key = (int) element;
            return dic.ContainsKey(key) ? dic[key]: element.ToString();
        }
    }
}
