/*
 * Converts a BindingDirection to and from its single-character form: Left is written '>' and Right
 * is written '<'.
 */
using System;
using RENDALOR.MolGraph.Declarations.Exceptions;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.Declarations.Search
{
    static class BindDirectionString
    {
        internal static string ToSMILES(this BindingDirection dir)
        {
            switch (dir)
            {
                case BindingDirection.Left:
                    return ">";
                case BindingDirection.Right:
                    return "<";
                default:
                    // Any value other than Left or Right throws ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static bool FromString(string value, out BindingDirection direction)
        {
            switch (value)
            {
                case "<":
                    direction = BindingDirection.Right;
                    return true;
                case ">":
                    direction = BindingDirection.Left;
                    return true;
                // Unknown text returns false and sets direction to Left.
                default:
                    direction = BindingDirection.Left;
                    return false;
            }

        }
    }
}
