/*
 * Turns a set of ring capture flags into a space-separated English phrase, adding one phrase per
 * matched flag in a fixed order.
 */
using System.Collections.Generic;
using RENDALOR.MolGraph.Facades;

namespace RENDALOR.MolGraph.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// HasFlag is true when every bit of the tested member is set in ringOptions, so a member
        /// whose bits are all covered by the set flags also matches. When Any matches, all other
        /// flags are ignored and the result is just "any". Otherwise phrases follow the order of
        /// the checks: Saturated with CarbonOnly gives "saturated carbon-only", provided Any does
        /// not match. With nothing matched the result is an empty string.
        /// </summary>
        public static string ToVerbalString(this RingCaptureOptions ringOptions)
        {
            List<string> options = new List<string>();

            if (ringOptions.HasFlag(RingCaptureOptions.Any))
            {
                options.Add("any");
            }
            else
            {
                if (ringOptions.HasFlag(RingCaptureOptions.Saturated))
                {
                    options.Add("saturated");
                }
                if (ringOptions.HasFlag(RingCaptureOptions.Unsaturated))
                {
                    options.Add("unsaturated");
                }

                if (ringOptions.HasFlag(RingCaptureOptions.SaturatedOrAromatic))
                {
                    options.Add("saturated or aromatic");
                }

                if (ringOptions.HasFlag(RingCaptureOptions.Aromatic))
                {
                    options.Add("aromatic");
                }
                if (ringOptions.HasFlag(RingCaptureOptions.NonAromatic))
                {
                    options.Add("non-aromatic");
                }

                if (ringOptions.HasFlag(RingCaptureOptions.CarbonOnly))
                {
                    options.Add("carbon-only");
                }
                if (ringOptions.HasFlag(RingCaptureOptions.NitrogenContaining))
                {
                    options.Add("nitrogen-containing");
                }
                if (ringOptions.HasFlag(RingCaptureOptions.HeteroatomContaining))
                {
                    options.Add("heteroatom-containing");
                }
            }

            return string.Join(" ", options);
        }
    }
}
