/*
 * Maps each atomic number from 1 to 118 to a fixed record of element data and answers per-atom
 * queries against it. A static constructor fills one shared dictionary once, before the type is
 * first used, and every query afterwards only reads it. Each getter passes the atom through the
 * private IsValid check and only then indexes the dictionary by the atom's AtomicNumber. A failed
 * check yields "N/A" for the two string queries and null for the numeric ones. The atomic weight
 * query alone also reads the atom itself, preferring a nonzero Isotope over the table value.
 */
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.AtomPropertiesLibrary
{
    /// <summary>
    /// Instances hold no state of their own: every instance method reads the same static table, so
    /// any number of instances give identical answers and creating one costs nothing beyond the
    /// object itself. Callers that hold the IAtomPropertiesLibrary interface reach the same shared
    /// data as callers that use the class directly. Every getter returns either a string or a
    /// nullable double, so callers get immutable strings or value copies and cannot change a stored
    /// entry through anything these methods return.
    /// </summary>
    public class AtomPropertiesLibrary : IAtomPropertiesLibrary
    {
        /// <summary>
        /// As a static constructor this body runs once, before the first instance is created or any
        /// static member is referenced, and the runtime lets only one thread execute it. If it
        /// throws, for example because the initializer below lists the same key twice and
        /// Dictionary.Add raises ArgumentException, every later use of the type fails with
        /// TypeInitializationException and no getter works at all. A new element must therefore use
        /// a key that is not already present.
        /// </summary>
        static AtomPropertiesLibrary()
        {
            // The collection initializer calls Add once per pair, in written order, with keys
            // running without gaps from 1 to 118; every getter indexes by IAtom.AtomicNumber, so a
            // key must equal the atomic number its record describes. Each record sets all eight
            // properties explicitly, and null marks a value that is not stored. Zero is a stored
            // value, not an absence: electronegativity is 0 for keys 10, 18, 36, 54, 61 and 63,
            // and atomic radius is 0 for key 2, so those queries return 0 rather than null.
            // AtomicWeight is null for keys 113 and 115 to 118.
            library = new Dictionary<int, AtomProperties>()
            { 
                {
                    1, new AtomProperties()
                    {
                        Name = "Hydrogen", 
                        Symbol = "H", 
                        AtomicWeight = 1.01, 
                        MeltingPoint = 14.01, 
                        BoilingPoint = 20.28, 
                        AtomicRadius = 79, 
                        CovalentRadius = 32, 
                        PaulingElectronegativity = 2.2
                    } 
                }, 
                { 
                    2, new AtomProperties() 
                    { 
                        Name = "Helium", 
                        Symbol = "He", 
                        AtomicWeight = 4, 
                        MeltingPoint = 0.95, 
                        BoilingPoint = 4.216, 
                        AtomicRadius = 0, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                }, 
                { 
                    3, new AtomProperties() 
                    { 
                        Name = "Lithium", 
                        Symbol = "Li", 
                        AtomicWeight = 6.94, 
                        MeltingPoint = 553.69, 
                        BoilingPoint = 1118.15, 
                        AtomicRadius = 155, 
                        CovalentRadius = 163, 
                        PaulingElectronegativity = 0.98
                    } 
                }, 
                { 
                    4, new AtomProperties() 
                    { 
                        Name = "Beryllium", 
                        Symbol = "Be", 
                        AtomicWeight = 9.01, 
                        MeltingPoint = 1551, 
                        BoilingPoint = 3243, 
                        AtomicRadius = 112, 
                        CovalentRadius = 90, 
                        PaulingElectronegativity = 1.57
                    } 
                }, 
                { 
                    5, new AtomProperties() 
                    { 
                        Name = "Boron", 
                        Symbol = "B", 
                        AtomicWeight = 10.81, 
                        MeltingPoint = 2573, 
                        BoilingPoint = 3931, 
                        AtomicRadius = 98, 
                        CovalentRadius = 82, 
                        PaulingElectronegativity = 2.04
                    } 
                }, 
                { 
                    6, new AtomProperties() 
                    { 
                        Name = "Carbon", 
                        Symbol = "C", 
                        AtomicWeight = 12.01, 
                        MeltingPoint = 3820, 
                        BoilingPoint = 5100, 
                        AtomicRadius = 91, 
                        CovalentRadius = 77, 
                        PaulingElectronegativity = 2.55
                    } 
                }, 
                { 
                    7, new AtomProperties() 
                    { 
                        Name = "Nitrogen", 
                        Symbol = "N", 
                        AtomicWeight = 14.01, 
                        MeltingPoint = 63.29, 
                        BoilingPoint = 77.4, 
                        AtomicRadius = 92, 
                        CovalentRadius = 75, 
                        PaulingElectronegativity = 3.04
                    } 
                }, 
                { 
                    8, new AtomProperties() 
                    { 
                        Name = "Oxygen", 
                        Symbol = "O", 
                        AtomicWeight = 16, 
                        MeltingPoint = 54.8, 
                        BoilingPoint = 90.19, 
                        AtomicRadius = null, 
                        CovalentRadius = 73, 
                        PaulingElectronegativity = 3.44
                    } 
                }, 
                { 
                    9, new AtomProperties() 
                    { 
                        Name = "Fluorine", 
                        Symbol = "F", 
                        AtomicWeight = 19, 
                        MeltingPoint = 53.53, 
                        BoilingPoint = 85.01, 
                        AtomicRadius =null, 
                        CovalentRadius = 72, 
                        PaulingElectronegativity = 3.98
                    } 
                }, 
                { 
                    10, new AtomProperties() 
                    { 
                        Name = "Neon", 
                        Symbol = "Ne", 
                        AtomicWeight = 20.18, 
                        MeltingPoint = 48, 
                        BoilingPoint = 27.1, 
                        AtomicRadius = null, 
                        CovalentRadius = 71, 
                        PaulingElectronegativity = 0
                    } 
                }, 
                { 
                    11, new AtomProperties() 
                    { 
                        Name = "Sodium", 
                        Symbol = "Na", 
                        AtomicWeight = 22.99, 
                        MeltingPoint = 370.96, 
                        BoilingPoint = 1156.1, 
                        AtomicRadius = 190, 
                        CovalentRadius = 154, 
                        PaulingElectronegativity = 0.93
                    } 
                }, 
                { 
                    12, new AtomProperties() 
                    { 
                        Name = "Magnesium", 
                        Symbol = "Mg", 
                        AtomicWeight = 24.3, 
                        MeltingPoint = 922, 
                        BoilingPoint = 1363, 
                        AtomicRadius = 160, 
                        CovalentRadius = 136, 
                        PaulingElectronegativity = 1.31
                    } 
                }, 
                { 
                    13, new AtomProperties() 
                    { 
                        Name = "Aluminum", 
                        Symbol = "Al", 
                        AtomicWeight = 26.98, 
                        MeltingPoint = 933.5, 
                        BoilingPoint = 2740, 
                        AtomicRadius = 143, 
                        CovalentRadius = 118, 
                        PaulingElectronegativity = 1.61
                    } 
                }, 
                { 
                    14, new AtomProperties() 
                    { 
                        Name = "Silicon", 
                        Symbol = "Si", 
                        AtomicWeight = 28.09, 
                        MeltingPoint = 1683, 
                        BoilingPoint = 2628, 
                        AtomicRadius = 132, 
                        CovalentRadius = 111, 
                        PaulingElectronegativity = 1.9
                    } 
                }, 
                { 
                    15, new AtomProperties() 
                    { 
                        Name = "Phosphorus", 
                        Symbol = "P", 
                        AtomicWeight = 30.97, 
                        MeltingPoint = 317.3, 
                        BoilingPoint = 553, 
                        AtomicRadius = 128, 
                        CovalentRadius = 106, 
                        PaulingElectronegativity = 2.19
                    } 
                }, 
                { 
                    16, new AtomProperties() 
                    { 
                        Name = "Sulfur", 
                        Symbol = "S", 
                        AtomicWeight = 32.06, 
                        MeltingPoint = 386, 
                        BoilingPoint = 717.824, 
                        AtomicRadius = 127, 
                        CovalentRadius = 102, 
                        PaulingElectronegativity = 2.58
                    } 
                }, 
                { 
                    17, new AtomProperties() 
                    { 
                        Name = "Chlorine", 
                        Symbol = "Cl", 
                        AtomicWeight = 35.45, 
                        MeltingPoint = 172.2, 
                        BoilingPoint = 238.6, 
                        AtomicRadius = null, 
                        CovalentRadius = 99, 
                        PaulingElectronegativity = 3.16
                    } 
                }, 
                { 
                    18, new AtomProperties() 
                    { 
                        Name = "Argon", 
                        Symbol = "Ar", 
                        AtomicWeight = 39.95, 
                        MeltingPoint = 83.8, 
                        BoilingPoint = 87.3, 
                        AtomicRadius = null, 
                        CovalentRadius = 98, 
                        PaulingElectronegativity = 0
                    } 
                }, 
                { 
                    19, new AtomProperties() 
                    { 
                        Name = "Potassium", 
                        Symbol = "K", 
                        AtomicWeight = 39.1, 
                        MeltingPoint = 336.8, 
                        BoilingPoint = 1047, 
                        AtomicRadius = 235, 
                        CovalentRadius = 203, 
                        PaulingElectronegativity = 0.82
                    } 
                }, 
                { 
                    20, new AtomProperties() 
                    { 
                        Name = "Calcium", 
                        Symbol = "Ca", 
                        AtomicWeight = 40.08, 
                        MeltingPoint = 1112, 
                        BoilingPoint = 1757, 
                        AtomicRadius = 197, 
                        CovalentRadius = 174, 
                        PaulingElectronegativity = 1
                    } 
                }, 
                { 
                    21, new AtomProperties() 
                    { 
                        Name = "Scandium", 
                        Symbol = "Sc", 
                        AtomicWeight = 44.96, 
                        MeltingPoint = 1814, 
                        BoilingPoint = 3104, 
                        AtomicRadius = 162, 
                        CovalentRadius = 144, 
                        PaulingElectronegativity = 1.36
                    } 
                }, 
                { 
                    22, new AtomProperties() 
                    { 
                        Name = "Titanium", 
                        Symbol = "Ti", 
                        AtomicWeight = 47.9, 
                        MeltingPoint = 1933, 
                        BoilingPoint = 3560, 
                        AtomicRadius = 147, 
                        CovalentRadius = 132, 
                        PaulingElectronegativity = 1.54
                    } 
                }, 
                { 
                    23, new AtomProperties() 
                    { 
                        Name = "Vanadium", 
                        Symbol = "V", 
                        AtomicWeight = 50.94, 
                        MeltingPoint = 2160, 
                        BoilingPoint = 3650, 
                        AtomicRadius = 134, 
                        CovalentRadius = 122, 
                        PaulingElectronegativity = 1.63
                    } 
                }, 
                { 
                    24, new AtomProperties() 
                    { 
                        Name = "Chromium", 
                        Symbol = "Cr", 
                        AtomicWeight = 52, 
                        MeltingPoint = 2130, 
                        BoilingPoint = 2945, 
                        AtomicRadius = 130, 
                        CovalentRadius = 118, 
                        PaulingElectronegativity = 1.66
                    } 
                }, 
                { 
                    25, new AtomProperties() 
                    { 
                        Name = "Manganese", 
                        Symbol = "Mn", 
                        AtomicWeight = 54.94, 
                        MeltingPoint = 1517, 
                        BoilingPoint = 2235, 
                        AtomicRadius = 135, 
                        CovalentRadius = 117, 
                        PaulingElectronegativity = 1.55
                    } 
                }, 
                { 
                    26, new AtomProperties() 
                    { 
                        Name = "Iron", 
                        Symbol = "Fe", 
                        AtomicWeight = 55.85, 
                        MeltingPoint = 1808, 
                        BoilingPoint = 3023, 
                        AtomicRadius = 126, 
                        CovalentRadius = 117, 
                        PaulingElectronegativity = 1.83
                    } 
                }, 
                { 
                    27, new AtomProperties() 
                    { 
                        Name = "Cobalt", 
                        Symbol = "Co", 
                        AtomicWeight = 58.93, 
                        MeltingPoint = 1768, 
                        BoilingPoint = 3143, 
                        AtomicRadius = 125, 
                        CovalentRadius = 116, 
                        PaulingElectronegativity = 1.88
                    } 
                }, 
                { 
                    28, new AtomProperties() 
                    { 
                        Name = "Nickel", 
                        Symbol = "Ni", 
                        AtomicWeight = 58.71, 
                        MeltingPoint = 1726, 
                        BoilingPoint = 3005, 
                        AtomicRadius = 124, 
                        CovalentRadius = 115, 
                        PaulingElectronegativity = 1.91
                    } 
                }, 
                { 
                    29, new AtomProperties() 
                    { 
                        Name = "Copper", 
                        Symbol = "Cu", 
                        AtomicWeight = 63.55, 
                        MeltingPoint = 1356.6, 
                        BoilingPoint = 2840, 
                        AtomicRadius = 128, 
                        CovalentRadius = 117, 
                        PaulingElectronegativity = 1.9
                    } 
                }, 
                { 
                    30, new AtomProperties() 
                    { 
                        Name = "Zinc", 
                        Symbol = "Zn", 
                        AtomicWeight = 65.37, 
                        MeltingPoint = 692.73, 
                        BoilingPoint = 1180, 
                        AtomicRadius = 138, 
                        CovalentRadius = 125, 
                        PaulingElectronegativity = 1.65
                    } 
                }, 
                { 
                    31, new AtomProperties() 
                    { 
                        Name = "Gallium", 
                        Symbol = "Ga", 
                        AtomicWeight = 69.72, 
                        MeltingPoint = 302.93, 
                        BoilingPoint = 2676, 
                        AtomicRadius = 141, 
                        CovalentRadius = 126, 
                        PaulingElectronegativity = 1.81
                    } 
                }, 
                { 
                    32, new AtomProperties() 
                    { 
                        Name = "Germanium", 
                        Symbol = "Ge", 
                        AtomicWeight = 72.59, 
                        MeltingPoint = 1210.6, 
                        BoilingPoint = 3103, 
                        AtomicRadius = 137, 
                        CovalentRadius = 122, 
                        PaulingElectronegativity = 2.01
                    } 
                }, 
                { 
                    33, new AtomProperties() 
                    { 
                        Name = "Arsenic", 
                        Symbol = "As", 
                        AtomicWeight = 74.92, 
                        MeltingPoint = 1090, 
                        BoilingPoint = 876, 
                        AtomicRadius = 139, 
                        CovalentRadius = 120, 
                        PaulingElectronegativity = 2.18
                    } 
                }, 
                { 
                    34, new AtomProperties() 
                    { 
                        Name = "Selenium", 
                        Symbol = "Se", 
                        AtomicWeight = 78.96, 
                        MeltingPoint = 490, 
                        BoilingPoint = 958.1, 
                        AtomicRadius = 140, 
                        CovalentRadius = 116, 
                        PaulingElectronegativity = 2.55
                    } 
                },
                { 
                    35, new AtomProperties() 
                    { 
                        Name = "Bromine", 
                        Symbol = "Br", 
                        AtomicWeight = 79.9, 
                        MeltingPoint = 265.9, 
                        BoilingPoint = 331.9, 
                        AtomicRadius = null, 
                        CovalentRadius = 114, 
                        PaulingElectronegativity = 2.96
                    } 
                },
                { 
                    36, new AtomProperties() 
                    { 
                        Name = "Krypton", 
                        Symbol = "Kr", 
                        AtomicWeight = 83.8, 
                        MeltingPoint = 116.6, 
                        BoilingPoint = 120.85, 
                        AtomicRadius = null, 
                        CovalentRadius = 112, 
                        PaulingElectronegativity = 0
                    } 
                },
                { 
                    37, new AtomProperties() 
                    { 
                        Name = "Rubidium", 
                        Symbol = "Rb", 
                        AtomicWeight = 85.47, 
                        MeltingPoint = 312.2, 
                        BoilingPoint = 961, 
                        AtomicRadius = 248, 
                        CovalentRadius = 216, 
                        PaulingElectronegativity = 0.82
                    } 
                },
                { 
                    38, new AtomProperties() 
                    { 
                        Name = "Strontium", 
                        Symbol = "Sr", 
                        AtomicWeight = 87.62, 
                        MeltingPoint = 1042, 
                        BoilingPoint = 1657, 
                        AtomicRadius = 215, 
                        CovalentRadius = 191, 
                        PaulingElectronegativity = 0.95
                    } 
                },
                { 
                    39, new AtomProperties() 
                    { 
                        Name = "Yttrium", 
                        Symbol = "Y", 
                        AtomicWeight = 88.9, 
                        MeltingPoint = 1795, 
                        BoilingPoint = 3611, 
                        AtomicRadius = 178, 
                        CovalentRadius = 162, 
                        PaulingElectronegativity = 1.22
                    } 
                },
                { 
                    40, new AtomProperties() 
                    { 
                        Name = "Zirconium", 
                        Symbol = "Zr", 
                        AtomicWeight = 91.22, 
                        MeltingPoint = 2125, 
                        BoilingPoint = 4650, 
                        AtomicRadius = 160, 
                        CovalentRadius = 145, 
                        PaulingElectronegativity = 1.33
                    } 
                },
                { 
                    41, new AtomProperties() 
                    { 
                        Name = "Niobium", 
                        Symbol = "Nb", 
                        AtomicWeight = 92.91, 
                        MeltingPoint = 2741, 
                        BoilingPoint = 5015, 
                        AtomicRadius = 146, 
                        CovalentRadius = 134, 
                        PaulingElectronegativity = 1.6
                    } 
                },
                { 
                    42, new AtomProperties() 
                    { 
                        Name = "Molybdenum", 
                        Symbol = "Mo", 
                        AtomicWeight = 95.94, 
                        MeltingPoint = 2890, 
                        BoilingPoint = 4885, 
                        AtomicRadius = 139, 
                        CovalentRadius = 130, 
                        PaulingElectronegativity = 2.16
                    } 
                },
                { 
                    43, new AtomProperties() 
                    { 
                        Name = "Technetium", 
                        Symbol = "Tc", 
                        AtomicWeight = 99, 
                        MeltingPoint = 2445, 
                        BoilingPoint = 5150, 
                        AtomicRadius = 136, 
                        CovalentRadius = 127, 
                        PaulingElectronegativity = 1.9
                    } 
                },
                { 
                    44, new AtomProperties() 
                    { 
                        Name = "Ruthenium", 
                        Symbol = "Ru", 
                        AtomicWeight = 101.07, 
                        MeltingPoint = 2583, 
                        BoilingPoint = 4173, 
                        AtomicRadius = 134, 
                        CovalentRadius = 125, 
                        PaulingElectronegativity = 2.2
                    } 
                },
                { 
                    45, new AtomProperties() 
                    { 
                        Name = "Rhodium", 
                        Symbol = "Rh", 
                        AtomicWeight = 102.9, 
                        MeltingPoint = 2239, 
                        BoilingPoint = 4000, 
                        AtomicRadius = 134, 
                        CovalentRadius = 125, 
                        PaulingElectronegativity = 2.28
                    } 
                },
                { 
                    46, new AtomProperties() 
                    { 
                        Name = "Palladium", 
                        Symbol = "Pd", 
                        AtomicWeight = 106.4, 
                        MeltingPoint = 1825, 
                        BoilingPoint = 3413, 
                        AtomicRadius = 137, 
                        CovalentRadius = 128, 
                        PaulingElectronegativity = 2.2
                    } 
                },
                { 
                    47, new AtomProperties() 
                    { 
                        Name = "Silver", 
                        Symbol = "Ag", 
                        AtomicWeight = 107.87, 
                        MeltingPoint = 1235.1, 
                        BoilingPoint = 2485, 
                        AtomicRadius = 144, 
                        CovalentRadius = 134, 
                        PaulingElectronegativity = 1.93
                    } 
                },
                { 
                    48, new AtomProperties() 
                    { 
                        Name = "Cadmium", 
                        Symbol = "Cd", 
                        AtomicWeight = 112.4, 
                        MeltingPoint = 594.1, 
                        BoilingPoint = 1038, 
                        AtomicRadius = 154, 
                        CovalentRadius = 148, 
                        PaulingElectronegativity = 1.69
                    } 
                },
                { 
                    49, new AtomProperties() 
                    { 
                        Name = "Indium", 
                        Symbol = "In", 
                        AtomicWeight = 114.82, 
                        MeltingPoint = 429.32, 
                        BoilingPoint = 2353, 
                        AtomicRadius = 166, 
                        CovalentRadius = 144, 
                        PaulingElectronegativity = 1.78
                    } 
                },
                { 
                    50, new AtomProperties() 
                    { 
                        Name = "Tin", 
                        Symbol = "Sn", 
                        AtomicWeight = 118.69, 
                        MeltingPoint = 505.1, 
                        BoilingPoint = 2543, 
                        AtomicRadius = 162, 
                        CovalentRadius = 141, 
                        PaulingElectronegativity = 1.96
                    } 
                },
                { 
                    51, new AtomProperties() 
                    { 
                        Name = "Antimony", 
                        Symbol = "Sb", 
                        AtomicWeight = 121.75, 
                        MeltingPoint = 903.9, 
                        BoilingPoint = 1908, 
                        AtomicRadius = 159, 
                        CovalentRadius = 140, 
                        PaulingElectronegativity = 2.05
                    } 
                },
                { 
                    52, new AtomProperties() 
                    { 
                        Name = "Tellurium", 
                        Symbol = "Te", 
                        AtomicWeight = 127.6, 
                        MeltingPoint = 722.7, 
                        BoilingPoint = 1263, 
                        AtomicRadius = 160, 
                        CovalentRadius = 136, 
                        PaulingElectronegativity = 2.1
                    } 
                },
                { 
                    53, new AtomProperties() 
                    { 
                        Name = "Iodine", 
                        Symbol = "I", 
                        AtomicWeight = 126.9, 
                        MeltingPoint = 386.7, 
                        BoilingPoint = 457.5, 
                        AtomicRadius = null, 
                        CovalentRadius = 133, 
                        PaulingElectronegativity = 2.66
                    } 
                },
                { 
                    54, new AtomProperties() 
                    { 
                        Name = "Xenon", 
                        Symbol = "Xe", 
                        AtomicWeight = 131.3, 
                        MeltingPoint = 161.3, 
                        BoilingPoint = 166.1, 
                        AtomicRadius = null, 
                        CovalentRadius = 131, 
                        PaulingElectronegativity = 0
                    } 
                },
                { 
                    55, new AtomProperties() 
                    { 
                        Name = "Cesium", 
                        Symbol = "Cs", 
                        AtomicWeight = 132.9, 
                        MeltingPoint = 301.6, 
                        BoilingPoint = 951.6, 
                        AtomicRadius = 267, 
                        CovalentRadius = 235, 
                        PaulingElectronegativity = 0.79
                    } 
                },
                { 
                    56, new AtomProperties() 
                    { 
                        Name = "Barium", 
                        Symbol = "Ba", 
                        AtomicWeight = 137.34, 
                        MeltingPoint = 1002, 
                        BoilingPoint = 1910, 
                        AtomicRadius = 222, 
                        CovalentRadius = 198, 
                        PaulingElectronegativity = 0.89
                    } 
                },
                { 
                    57, new AtomProperties() 
                    { 
                        Name = "Lanthanum", 
                        Symbol = "La", 
                        AtomicWeight = 138.91, 
                        MeltingPoint = 1194, 
                        BoilingPoint = 3730, 
                        AtomicRadius = 187, 
                        CovalentRadius = 169, 
                        PaulingElectronegativity = 1.1
                    } 
                },
                { 
                    58, new AtomProperties() 
                    { 
                        Name = "Cerium", 
                        Symbol = "Ce", 
                        AtomicWeight = 140.12, 
                        MeltingPoint = 1072, 
                        BoilingPoint = 3699, 
                        AtomicRadius = 181, 
                        CovalentRadius = 165, 
                        PaulingElectronegativity = 1.12
                    } 
                },
                { 
                    59, new AtomProperties() 
                    { 
                        Name = "Praseodymium", 
                        Symbol = "Pr", 
                        AtomicWeight = 140.91, 
                        MeltingPoint = 1204, 
                        BoilingPoint = 3785, 
                        AtomicRadius = 182, 
                        CovalentRadius = 165, 
                        PaulingElectronegativity = 1.13
                    } 
                },
                { 
                    60, new AtomProperties() 
                    { 
                        Name = "Neodymium", 
                        Symbol = "Nd", 
                        AtomicWeight = 144.24, 
                        MeltingPoint = 1294, 
                        BoilingPoint = 3341, 
                        AtomicRadius = 182, 
                        CovalentRadius = 184, 
                        PaulingElectronegativity = 1.14
                    } 
                },
                { 
                    61, new AtomProperties() 
                    { 
                        Name = "Promethium", 
                        Symbol = "Pm", 
                        AtomicWeight = 147, 
                        MeltingPoint = 1441, 
                        BoilingPoint = 3000, 
                        AtomicRadius = null, 
                        CovalentRadius = 163, 
                        PaulingElectronegativity = 0
                    } 
                },
                { 
                    62, new AtomProperties() 
                    { 
                        Name = "Samarium", 
                        Symbol = "Sm", 
                        AtomicWeight = 150.35, 
                        MeltingPoint = 1350, 
                        BoilingPoint = 2064, 
                        AtomicRadius = 181, 
                        CovalentRadius = 162, 
                        PaulingElectronegativity = 1.17
                    } 
                },
                { 
                    63, new AtomProperties() 
                    { 
                        Name = "Europium", 
                        Symbol = "Eu", 
                        AtomicWeight = 151.96, 
                        MeltingPoint = 1095, 
                        BoilingPoint = 1870, 
                        AtomicRadius = 199, 
                        CovalentRadius = 185, 
                        PaulingElectronegativity = 0
                    } 
                },
                { 
                    64, new AtomProperties() 
                    { 
                        Name = "Gadolinium", 
                        Symbol = "Gd", 
                        AtomicWeight = 157.25, 
                        MeltingPoint = 1586, 
                        BoilingPoint = 3539, 
                        AtomicRadius = 179, 
                        CovalentRadius = 161, 
                        PaulingElectronegativity = 1.2
                    } 
                },
                { 
                    65, new AtomProperties() 
                    { 
                        Name = "Terbium", 
                        Symbol = "Tb", 
                        AtomicWeight = 158.92, 
                        MeltingPoint = 1629, 
                        BoilingPoint = 3296, 
                        AtomicRadius = 180, 
                        CovalentRadius = 159, 
                        PaulingElectronegativity = 1.2
                    } 
                },
                { 
                    66, new AtomProperties() 
                    { 
                        Name = "Dysprosium", 
                        Symbol = "Dy", 
                        AtomicWeight = 162.5, 
                        MeltingPoint = 1685, 
                        BoilingPoint = 2835, 
                        AtomicRadius = 180, 
                        CovalentRadius = 159, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    67, new AtomProperties() 
                    { 
                        Name = "Holmium", 
                        Symbol = "Ho", 
                        AtomicWeight = 164.93, 
                        MeltingPoint = 1747, 
                        BoilingPoint = 2968, 
                        AtomicRadius = 179, 
                        CovalentRadius = 158, 
                        PaulingElectronegativity = 1.23
                    } 
                },
                { 
                    68, new AtomProperties() 
                    { 
                        Name = "Erbium", 
                        Symbol = "Er", 
                        AtomicWeight = 167.26, 
                        MeltingPoint = 1802, 
                        BoilingPoint = 3136, 
                        AtomicRadius = 178, 
                        CovalentRadius = 157, 
                        PaulingElectronegativity = 1.24
                    } 
                },
                { 
                    69, new AtomProperties() 
                    { 
                        Name = "Thulium", 
                        Symbol = "Tm", 
                        AtomicWeight = 168.93, 
                        MeltingPoint = 1818, 
                        BoilingPoint = 2220, 
                        AtomicRadius = 177, 
                        CovalentRadius = 156, 
                        PaulingElectronegativity = 1.25
                    } 
                },
                { 
                    70, new AtomProperties() 
                    { 
                        Name = "Ytterbium", 
                        Symbol = "Yb", 
                        AtomicWeight = 173.04, 
                        MeltingPoint = 1097, 
                        BoilingPoint = 1466, 
                        AtomicRadius = 194, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.1
                    } 
                },
                { 
                    71, new AtomProperties() 
                    { 
                        Name = "Lutetium", 
                        Symbol = "Lu", 
                        AtomicWeight = 174.97, 
                        MeltingPoint = 1936, 
                        BoilingPoint = 3668, 
                        AtomicRadius = 175, 
                        CovalentRadius = 156, 
                        PaulingElectronegativity = 1.27
                    } 
                },
                { 
                    72, new AtomProperties() 
                    { 
                        Name = "Hafnium", 
                        Symbol = "Hf", 
                        AtomicWeight = 178.49, 
                        MeltingPoint = 2503, 
                        BoilingPoint = 5470, 
                        AtomicRadius = 167, 
                        CovalentRadius = 144, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    73, new AtomProperties() 
                    { 
                        Name = "Tantalum", 
                        Symbol = "Ta", 
                        AtomicWeight = 180.95, 
                        MeltingPoint = 3269, 
                        BoilingPoint = 5698, 
                        AtomicRadius = 149, 
                        CovalentRadius = 134, 
                        PaulingElectronegativity = 1.5
                    } 
                },
                { 
                    74, new AtomProperties() 
                    { 
                        Name = "Tungsten", 
                        Symbol = "W", 
                        AtomicWeight = 183.85, 
                        MeltingPoint = 3680, 
                        BoilingPoint = 5930, 
                        AtomicRadius = 141, 
                        CovalentRadius = 130, 
                        PaulingElectronegativity = 1.7
                    } 
                },
                { 
                    75, new AtomProperties() 
                    { 
                        Name = "Rhenium", 
                        Symbol = "Re", 
                        AtomicWeight = 186.2, 
                        MeltingPoint = 3453, 
                        BoilingPoint = 5900, 
                        AtomicRadius = 137, 
                        CovalentRadius = 128, 
                        PaulingElectronegativity = 1.9
                    } 
                },
                { 
                    76, new AtomProperties() 
                    { 
                        Name = "Osmium", 
                        Symbol = "Os", 
                        AtomicWeight = 190.2, 
                        MeltingPoint = 3327, 
                        BoilingPoint = 5300, 
                        AtomicRadius = 135, 
                        CovalentRadius = 126, 
                        PaulingElectronegativity = 2.2
                    } 
                },
                { 
                    77, new AtomProperties() 
                    { 
                        Name = "Iridium", 
                        Symbol = "Ir", 
                        AtomicWeight = 192.2, 
                        MeltingPoint = 2683, 
                        BoilingPoint = 4403, 
                        AtomicRadius = 136, 
                        CovalentRadius = 127, 
                        PaulingElectronegativity = 2.2
                    } 
                },
                { 
                    78, new AtomProperties() 
                    { 
                        Name = "Platinum", 
                        Symbol = "Pt", 
                        AtomicWeight = 195.09, 
                        MeltingPoint = 2045, 
                        BoilingPoint = 4100, 
                        AtomicRadius = 139, 
                        CovalentRadius = 130, 
                        PaulingElectronegativity = 2.28
                    } 
                },
                { 
                    79, new AtomProperties() 
                    { 
                        Name = "Gold", 
                        Symbol = "Au", 
                        AtomicWeight = 196.97, 
                        MeltingPoint = 1337.58, 
                        BoilingPoint = 3080, 
                        AtomicRadius = 146, 
                        CovalentRadius = 134, 
                        PaulingElectronegativity = 2.54
                    } 
                },
                { 
                    80, new AtomProperties() 
                    { 
                        Name = "Mercury", 
                        Symbol = "Hg", 
                        AtomicWeight = 200.59, 
                        MeltingPoint = 234.28, 
                        BoilingPoint = 629.73, 
                        AtomicRadius = 157, 
                        CovalentRadius = 149, 
                        PaulingElectronegativity = 2
                    } 
                },
                { 
                    81, new AtomProperties() 
                    { 
                        Name = "Thallium", 
                        Symbol = "Tl", 
                        AtomicWeight = 204.37, 
                        MeltingPoint = 576.6, 
                        BoilingPoint = 1730, 
                        AtomicRadius = 171, 
                        CovalentRadius = 148, 
                        PaulingElectronegativity = 1.62
                    } 
                },
                { 
                    82, new AtomProperties() 
                    { 
                        Name = "Lead", 
                        Symbol = "Pb", 
                        AtomicWeight = 207.19, 
                        MeltingPoint = 600.65, 
                        BoilingPoint = 2013, 
                        AtomicRadius = 175, 
                        CovalentRadius = 147, 
                        PaulingElectronegativity = 1.8
                    } 
                },
                { 
                    83, new AtomProperties() 
                    { 
                        Name = "Bismuth", 
                        Symbol = "Bi", 
                        AtomicWeight = 208.98, 
                        MeltingPoint = 544.5, 
                        BoilingPoint = 1883, 
                        AtomicRadius = 170, 
                        CovalentRadius = 146, 
                        PaulingElectronegativity = 2.02
                    } 
                },
                { 
                    84, new AtomProperties() 
                    { 
                        Name = "Polonium", 
                        Symbol = "Po", 
                        AtomicWeight = 210, 
                        MeltingPoint = 527, 
                        BoilingPoint = 1235, 
                        AtomicRadius = 176, 
                        CovalentRadius = 146, 
                        PaulingElectronegativity = 2
                    } 
                },
                { 
                    85, new AtomProperties() 
                    { 
                        Name = "Astatine", 
                        Symbol = "At", 
                        AtomicWeight = 210, 
                        MeltingPoint = 575, 
                        BoilingPoint = 610, 
                        AtomicRadius = null, 
                        CovalentRadius = 145, 
                        PaulingElectronegativity = 2.2
                    } 
                },
                { 
                    86, new AtomProperties() 
                    { 
                        Name = "Radon", 
                        Symbol = "Rn", 
                        AtomicWeight = 222, 
                        MeltingPoint = 202, 
                        BoilingPoint = 211.4, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    87, new AtomProperties() 
                    { 
                        Name = "Francium", 
                        Symbol = "Fr", 
                        AtomicWeight = 223, 
                        MeltingPoint = 300, 
                        BoilingPoint = 950, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 0.7
                    } 
                },
                { 
                    88, new AtomProperties() 
                    { 
                        Name = "Radium", 
                        Symbol = "Ra", 
                        AtomicWeight = 226, 
                        MeltingPoint = 973, 
                        BoilingPoint = 1413, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 0.9
                    } 
                },
                { 
                    89, new AtomProperties() 
                    { 
                        Name = "Actinium", 
                        Symbol = "Ac", 
                        AtomicWeight = 227, 
                        MeltingPoint = 1320, 
                        BoilingPoint = 3470, 
                        AtomicRadius = 188, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.1
                    } 
                },
                { 
                    90, new AtomProperties() 
                    { 
                        Name = "Thorium", 
                        Symbol = "Th", 
                        AtomicWeight = 232.04, 
                        MeltingPoint = 2028, 
                        BoilingPoint = 5060, 
                        AtomicRadius = 180, 
                        CovalentRadius = 165, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    91, new AtomProperties() 
                    { 
                        Name = "Protactinium", 
                        Symbol = "Pa", 
                        AtomicWeight = 231, 
                        MeltingPoint = 2113, 
                        BoilingPoint = 4300, 
                        AtomicRadius = 161, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.5
                    } 
                },
                { 
                    92, new AtomProperties() 
                    { 
                        Name = "Uranium", 
                        Symbol = "U", 
                        AtomicWeight = 238.03, 
                        MeltingPoint = 1405.5, 
                        BoilingPoint = 4018, 
                        AtomicRadius = 138, 
                        CovalentRadius = 142, 
                        PaulingElectronegativity = 1.38
                    } 
                },
                { 
                    93, new AtomProperties() 
                    { 
                        Name = "Neptunium", 
                        Symbol = "Np", 
                        AtomicWeight = 237, 
                        MeltingPoint = 913, 
                        BoilingPoint = 4175, 
                        AtomicRadius = 130, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.36
                    } 
                },
                { 
                    94, new AtomProperties() 
                    { 
                        Name = "Plutonium", 
                        Symbol = "Pu", 
                        AtomicWeight = 244, 
                        MeltingPoint = 914, 
                        BoilingPoint = 3505, 
                        AtomicRadius = 151, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.28
                    } 
                },
                { 
                    95, new AtomProperties() 
                    { 
                        Name = "Americium", 
                        Symbol = "Am", 
                        AtomicWeight = 243, 
                        MeltingPoint = 1267, 
                        BoilingPoint = 2880, 
                        AtomicRadius = 173, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    96, new AtomProperties() 
                    { 
                        Name = "Curium", 
                        Symbol = "Cm", 
                        AtomicWeight = 247, 
                        MeltingPoint = 1340, 
                        BoilingPoint = null, 
                        AtomicRadius = 299, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    97, new AtomProperties() 
                    { 
                        Name = "Berkelium", 
                        Symbol = "Bk", 
                        AtomicWeight = 247, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = 297, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    98, new AtomProperties() 
                    { 
                        Name = "Californium", 
                        Symbol = "Cf", 
                        AtomicWeight = 252, 
                        MeltingPoint = 900, 
                        BoilingPoint = null, 
                        AtomicRadius = 295, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    99, new AtomProperties() 
                    { 
                        Name = "Einsteinium", 
                        Symbol = "Es", 
                        AtomicWeight = 254, 
                        MeltingPoint = null, 
                        BoilingPoint = 1130, 
                        AtomicRadius = 292, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    100, new AtomProperties() 
                    { 
                        Name = "Fermium", 
                        Symbol = "Fm", 
                        AtomicWeight = 257, 
                        MeltingPoint = 1800, 
                        BoilingPoint = null, 
                        AtomicRadius = 290, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    101, new AtomProperties() 
                    { 
                        Name = "Mendelevium", 
                        Symbol = "Md", 
                        AtomicWeight = 257, 
                        MeltingPoint = 1100, 
                        BoilingPoint = null, 
                        AtomicRadius = 287, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    102, new AtomProperties() 
                    { 
                        Name = "Nobelium", 
                        Symbol = "No", 
                        AtomicWeight = 255, 
                        MeltingPoint = 1100, 
                        BoilingPoint = null, 
                        AtomicRadius = 285, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = 1.3
                    } 
                },
                { 
                    103, new AtomProperties() 
                    { 
                        Name = "Lawrencium", 
                        Symbol = "Lr", 
                        AtomicWeight = 256, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = 282, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    104, new AtomProperties() 
                    { 
                        Name = "Rutherfordium", 
                        Symbol = "Rf", 
                        AtomicWeight = 264, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    105, new AtomProperties() 
                    { 
                        Name = "Dubnium", 
                        Symbol = "Db", 
                        AtomicWeight = 262, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    106, new AtomProperties() 
                    { 
                        Name = "Seaborgium", 
                        Symbol = "Sg", 
                        AtomicWeight = 266, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    107, new AtomProperties() 
                    { 
                        Name = "Bohrium", 
                        Symbol = "Bh", 
                        AtomicWeight = 264, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    108, new AtomProperties() 
                    { 
                        Name = "Hassium", 
                        Symbol = "Hs", 
                        AtomicWeight = 269, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    109, new AtomProperties() 
                    { 
                        Name = "Meitnerium", 
                        Symbol = "Mt", 
                        AtomicWeight = 268, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    110, new AtomProperties() 
                    { 
                        Name = "Ds", 
                        Symbol = "Uun", 
                        AtomicWeight = 269, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    111, new AtomProperties() 
                    { 
                        Name = "Rg", 
                        Symbol = "Uuu", 
                        AtomicWeight = 272, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    112, new AtomProperties() 
                    { 
                        Name = "Cn", 
                        Symbol = "Uub", 
                        AtomicWeight = 277, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    113, new AtomProperties() 
                    { 
                        Name = "Ununtrium", 
                        Symbol = "Uut", 
                        AtomicWeight = null, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    114, new AtomProperties() 
                    { 
                        Name = "Fl", 
                        Symbol = "Uuq", 
                        AtomicWeight = 289, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    115, new AtomProperties() 
                    { 
                        Name = "Ununpentium", 
                        Symbol = "Uup", 
                        AtomicWeight = null, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    116, new AtomProperties() 
                    { 
                        Name = "Lv", 
                        Symbol = "Uuh", 
                        AtomicWeight = null, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    117, new AtomProperties() 
                    { 
                        Name = "Ununseptium", 
                        Symbol = "Uus", 
                        AtomicWeight = null, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                },
                { 
                    118, new AtomProperties() 
                    { 
                        Name = "Ununoctium", 
                        Symbol = "Uuo", 
                        AtomicWeight = null, 
                        MeltingPoint = null, 
                        BoilingPoint = null, 
                        AtomicRadius = null, 
                        CovalentRadius = null, 
                        PaulingElectronegativity = null
                    } 
                }
            };
        }

        /// <summary>
        /// Resolves the element name through the shared table. For an atom with AtomicNumber 26
        /// that passes the check, the lookup finds the record stored under 26 and returns "Iron".
        /// For AtomicNumber 0 or 119, ContainsKey fails inside IsValid, and the result is "N/A"
        /// without the dictionary indexer ever being reached. "N/A" is also returned when the
        /// number is in range but the element check on atom.Element fails. No table record stores a
        /// null Name, so the result is never null.
        /// </summary>
        public string GetElementName(IAtom atom)
        {
            // The indexer runs only in the true branch, after IsValid has confirmed the key
            // exists, so the KeyNotFoundException that Dictionary raises for a missing key cannot
            // come from this line. If atom itself is null, the property access inside IsValid
            // throws NullReferenceException before any lookup.
            return IsValid(atom) ? library[atom.AtomicNumber].Name : "N/A";
        }

        /// <summary>
        /// Works like the name query but reads the Symbol field of the same record. For
        /// AtomicNumber 79 it returns "Au", and for AtomicNumber 1 it returns "H". No symbol stored
        /// in the table equals "N/A", so a caller can compare the result against that string to
        /// learn whether the atom was recognised.
        /// </summary>
        public string GetElementSymbol(IAtom atom)
        {
            // The same guard-then-index pattern as the name lookup: IsValid is evaluated first,
            // and the dictionary is indexed only when both of its conditions hold.
            return IsValid(atom) ? library[atom.AtomicNumber].Symbol : "N/A";
        }

        /// <summary>
        /// The only query that can return a value that is not in the table. When the atom passes
        /// IsValid and its Isotope is 0, the table weight is returned. For carbon that is 12.01,
        /// and for key 113 it is null because no weight is stored. When Isotope is any nonzero
        /// value, that value itself, converted to double, becomes the weight, so carbon with
        /// Isotope 13 gives 13.0. An atom that fails IsValid gets null even when its Isotope is
        /// nonzero, because the validity test is evaluated first.
        /// </summary>
        public double? GetAtomicWeight(IAtom atom)
        {
            // The conditional operator groups to the right, so this reads as IsValid ? (Isotope ==
            // 0 ? tableWeight : isotope) : null. The explicit cast gives the isotope branch the
            // same double? type as the table branch, so the inner conditional and the outer null
            // branch share one result type.
            return IsValid(atom) ? atom.Isotope == 0 ? library[atom.AtomicNumber].AtomicWeight :
                                                       (double?)atom.Isotope : null;
        }

        /// <summary>
        /// Returns the stored melting point, or null in two distinct situations: the atom fails
        /// IsValid, or the record holds no value. Key 3 yields 553.69, while keys 97, 99, 103 and
        /// 104 to 118 yield null even for a valid atom. Callers therefore cannot use a null here to
        /// tell an unrecognised atom from a recognised element without data; GetElementSymbol's
        /// "N/A" result separates the two cases.
        /// </summary>
        public double? GetMeltingPoint(IAtom atom)
        {
            // The indexer is reached only after the guard succeeds, and the record's nullable
            // value passes through unchanged, so a stored null and a failed guard both reach the
            // caller as null.
            return IsValid(atom) ? library[atom.AtomicNumber].MeltingPoint : null;
        }

        /// <summary>
        /// Same lookup pattern as the melting point query, reading the BoilingPoint field instead.
        /// Key 26 yields 3023. Keys 96 to 98, 100 to 102 and every key from 103 up store null, so a
        /// valid atom with one of those numbers still produces null. Key 99 is the exception in
        /// that range and returns 1130.
        /// </summary>
        public double? GetBoilingPoint(IAtom atom)
        {
            // Guard first, then index; the stored double? is returned as is, with no conversion or
            // default substituted for a missing value.
            return IsValid(atom) ? library[atom.AtomicNumber].BoilingPoint : null;
        }

        /// <summary>
        /// Returns the stored atomic radius. Key 6 yields 91, while several keys, including 8, 9,
        /// 10, 17, 18 and 35, store null, so a valid atom with one of those numbers yields null.
        /// Key 2 stores 0 rather than null, so a valid atom with that number yields 0, a real zero
        /// that a null check will not catch.
        /// </summary>
        public double? GetAtomicRadius(IAtom atom)
        {
            // As with the other numeric getters, the dictionary is indexed only inside the true
            // branch, so out-of-range numbers never reach the indexer.
            return IsValid(atom) ? library[atom.AtomicNumber].AtomicRadius : null;
        }

        /// <summary>
        /// Returns the stored covalent radius. Key 6 yields 77 and key 1 yields 32. Keys 2, 70, 86
        /// to 89, 91 and 93 onward store null, so recognised atoms with those numbers still yield
        /// null. The value is read from the same record the other getters use, so every query on
        /// one atom refers to the same element entry.
        /// </summary>
        public double? GetCovalentRadius(IAtom atom)
        {
            // A false guard produces null through the conditional's third operand. A true guard
            // returns the record's own nullable value, which may itself be null.
            return IsValid(atom) ? library[atom.AtomicNumber].CovalentRadius : null;
        }

        /// <summary>
        /// Returns the stored Pauling electronegativity for a recognised atom. Key 9 yields 3.98
        /// and key 66 yields null. Key 10 yields 0, because the table stores a zero for that
        /// element rather than leaving the value empty, so callers that treat null as "no data"
        /// will receive 0 as an ordinary number for keys 10, 18, 36, 54, 61 and 63.
        /// </summary>
        public double? GetElectronegativity(IAtom atom)
        {
            // This instance method and the static Electronegativity below run the same expression
            // against the same static table, so they always agree for the same atom.
            return IsValid(atom) ? library[atom.AtomicNumber].PaulingElectronegativity : null;
        }

        /// <summary>
        /// A static counterpart of GetElectronegativity that needs no instance, which suits code
        /// holding only an IAtom and not a library object. Calling it still triggers the static
        /// constructor on first use, so the table is filled before the lookup runs. For key 8 it
        /// returns 3.44, and for an atom that fails IsValid it returns null.
        /// </summary>
        public static double? Electronegativity(IAtom atom)
        {
            // The guard and the lookup match the instance version exactly; any change to how
            // electronegativity is resolved has to be made in both places to keep them consistent.
            return IsValid(atom) ? library[atom.AtomicNumber].PaulingElectronegativity : null;
        }


        /// <summary>
        /// The single shared table behind every query, keyed by atomic number. Readonly means only
        /// the static constructor can assign it, so the reference never changes after type
        /// initialisation. Nothing shown here adds, removes or replaces entries after construction,
        /// so the concurrent reads that several threads may perform through the getters run against
        /// a dictionary that is no longer being written.
        /// </summary>
        static readonly Dictionary<int, AtomProperties> library;
        /// <summary>
        /// Decides whether an atom may be looked up at all, and every getter calls it before
        /// touching the dictionary. Both conditions must hold: the atom's Element must report true
        /// from IsRealAtom, and the table must contain the atom's AtomicNumber. A false result
        /// makes each caller return its fallback, "N/A" or null, instead of indexing.
        /// </summary>
        static bool IsValid(IAtom atom)
        {
            // The && operator short-circuits, so ContainsKey runs only when the element check has
            // already succeeded. The ContainsKey test is what keeps the callers' indexer from
            // throwing: an AtomicNumber of 0, a negative number or 119 returns false here, and
            // each getter then falls back rather than raising KeyNotFoundException.
            return atom.Element.IsRealAtom() && library.ContainsKey(atom.AtomicNumber);
        }
    }
}
