/*
 * Maps a single SMARTS bond symbol to its BondType for the bond parser.
 */
using System;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart
{
    namespace Parse
    {
        public static class CharExtensions
        {
            /// <summary>
            /// Both '.' and an unrecognised character set bond to NoBond, so only the return value
            /// tells them apart: '.' yields true and anything else yields false. The slashes map to
            /// StereoSingleUp and StereoSingleDown, '~' to Any and '@' to Ring.
            /// </summary>
            public static bool IsBond(this char symbol, out BondType bond)
            {
                switch (symbol)
                {
                    case '-':
                        bond = BondType.Single;
                        return true;
                    case '=':
                        bond = BondType.Double;
                        return true;
                    case '#':
                        bond = BondType.Triple;
                        return true;
                    case ':':
                        bond = BondType.Aromatic;
                        return true;
                    case '/':
                        bond = BondType.StereoSingleUp;
                        return true;
                    case '\\':
                        bond = BondType.StereoSingleDown;
                        return true;
                    case '~':
                        bond = BondType.Any;
                        return true;
                    case '@':
                        bond = BondType.Ring;
                        return true;
                    case '.':
                        bond = BondType.NoBond;
                        return true;
                }
                bond = BondType.NoBond;
                return false;
            }

        }
    }
}
