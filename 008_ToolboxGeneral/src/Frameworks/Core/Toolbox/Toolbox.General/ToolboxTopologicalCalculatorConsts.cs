/*
 * Maps each topological calculator enum value to a fixed CalculatorDef holding its display name,
 * identifying Guid and description, and exposes lookups on it as extension methods. Every accessor
 * indexes the same static dictionary, so an enum value that has no entry makes each of them throw
 * KeyNotFoundException. The dictionary is built once, when the type is first used, and the methods
 * here only read it. NumberCalculatorGuids collects the Guids of all entries into a fresh set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General
{
    public static class ToolboxTopologicalCalculatorConsts
    {
        /// <summary>
        /// Returns the whole definition, which lets callers read members that have no dedicated
        /// accessor here, such as Description or Adopted.
        /// </summary>
        public static CalculatorDef GetCalcInfo(this ToolboxTopologicalCalculatorEnum toolboxEnum)
        {
            return calculatorInfo[toolboxEnum];
        }

        /// <summary>
        /// This accessor and the Guid one below repeat the dictionary lookup themselves instead of
        /// calling GetCalcInfo, with the same result.
        /// </summary>
        public static string GetCalcName(this ToolboxTopologicalCalculatorEnum toolboxEnum)
        {
            return calculatorInfo[toolboxEnum].Name;
        }

        public static Guid GetCalcGuid(this ToolboxTopologicalCalculatorEnum toolboxEnum)
        {
            return calculatorInfo[toolboxEnum].Guid;
        }

        public static string GetCalcVersion(this ToolboxTopologicalCalculatorEnum toolboxEnum)
        {
            return calculatorInfo[toolboxEnum].Version.ToString();
        }

        /// <summary>
        /// Nine entries, one for each calculator, and the nine Guids are all distinct. Only the
        /// nitro group entry sets Adopted.
        /// </summary>
        private static readonly Dictionary<ToolboxTopologicalCalculatorEnum, CalculatorDef> calculatorInfo = 
            new Dictionary<ToolboxTopologicalCalculatorEnum, CalculatorDef>
            {
                {
                    ToolboxTopologicalCalculatorEnum.NumberOfAromaticBonds, new CalculatorDef
                    {
                        Name        = "Number of aromatic bonds",
                        Guid        = new Guid ("2583B370-D47F-4A7C-9124-2A77E52025C6"),
                        Description = "Number of aromatic bonds, parameter, calculated in OASIS software.",
                    }
                },
                {
                    ToolboxTopologicalCalculatorEnum.NumberOfCyclicBonds, new CalculatorDef
                    {
                        Name        = "Number of cyclic bonds",
                        Guid        = new Guid ("CF4C1868-7175-4FD5-AE35-98BED29E43F1"),
                        Description = "Number of cyclic bonds, parameter, calculated in OASIS software.",
                    }
                },
                {
                    ToolboxTopologicalCalculatorEnum.NumberOfDoubleBonds, new CalculatorDef
                    {
                        Name        = "Number of double bonds",
                        Guid        = new Guid ("7CBEC8B9-F13B-431E-89EA-B427CBCCDF5A"),
                        Description = "Number of double bonds, parameter, calculated in OASIS software.",
                    }
                },
                {
                    ToolboxTopologicalCalculatorEnum.NumberOfHeavyAtoms, new CalculatorDef
                    {
                        Name        = "Number of heavy atoms",
                        Guid        = new Guid ("4FC77382-852A-4267-812B-CC3ADDD2A871"),
                        Description = "Number of heavy (non hydrogen) atoms, parameter, calculated in OASIS software.",
                    }
                },
                {
                    ToolboxTopologicalCalculatorEnum.NumberOfNitroGroups, new CalculatorDef
                    {
                        Name        = "Number of nitro groups",
                        Guid        = new Guid ("02C7DEB7-8B97-42B0-8F10-B514BFED41B6"),
                        Description = "Number of nitro groups is a measure of the total number of nitro groups within molecule",
                        Adopted     = "Toolbox 3.3",
                    }
                },
                {
                    ToolboxTopologicalCalculatorEnum.NumberOfRings, new CalculatorDef
                    {
                        Name        = "Number of rings",
                        Guid        = new Guid ("22BD1F84-E7B6-47BD-B063-70D6E0AC3ED4"),
                        Description = "Number of rings, parameter, calculated in OASIS software.",
                    }
                },
                {
                    ToolboxTopologicalCalculatorEnum.NumberOfSingleBondsAndH, new CalculatorDef
                    {
                        Name        = "Number of single bonds (with H)",
                        Guid        = new Guid ("0B4681D0-D53F-4FB8-BA7F-11CE430E706E"),
                        Description = "Number of single bonds (with H) is a measure of the total number of single bond including bonds with H atoms",
                    }
                },
                {
                    ToolboxTopologicalCalculatorEnum.NumberOfSingleBonds, new CalculatorDef
                    {
                        Name        = "Number of single bonds",
                        Guid        = new Guid ("2F548A7A-5E28-431A-AB26-7C43F6813348"),
                        Description = "Number of the single bonds in the specific structure, parameter, calculated in OASIS software.",
                    }
                },
                {
                    ToolboxTopologicalCalculatorEnum.NumberOfRelativeNAtoms, new CalculatorDef
                    {
                        Name        = "Relative number of N atoms",
                        Guid        = new Guid ("26D2AECB-BC27-425C-BBDD-5A988BE02739"),
                        Description = "Number of the single bonds in the specific structure, parameter, calculated in OASIS software.",
                    }
                }
            };

        /// <summary>
        /// A new HashSet is built on each call, so callers can add or remove items without touching
        /// the dictionary. With the nine distinct Guids above, the set has nine members. Only
        /// membership tests should rely on it, because a HashSet keeps no defined order.
        /// </summary>
        public static ICollection<Guid> NumberCalculatorGuids()
        {
            return new HashSet<Guid>(calculatorInfo.Values.Select(x => x.Guid));
        }
    }
}
