using RENDALOR.UoM.Interfaces.SmoothConvert;
using System.Globalization;

namespace Toolbox.General {
    /// <summary>
    /// This interface is residing in Toolbox.General so that it can synchronized
    /// both "presentation" layer and Toolbox wide structure.
    /// </summary>
    public interface IToolboxFormatOptions {
        /// <summary>
        /// Currently selected culture.
        /// </summary>
        CultureInfo CurrentCulture { get; }

        /// <summary>
        /// Currently selected UI culture.
        /// </summary>
        CultureInfo CurrentUiCulture { get; }

        /// <summary>
        /// Returns number of significant digits that should be used as default.
        /// </summary>
        int SignificantDigits { get; }

        /// <summary>
        /// List separator - this is the separator for sorting invidual values (i.e,. in SMARTS miner)
        /// </summary>
        string ListSeparator { get; }

        /// <summary>
        /// Range separator - this is separator between the minimum and maximum values when presenting ranges.
        /// </summary>
        string RangeSeparator { get; }

        /// <summary>
        /// Whether to use the dashes within the CAS numbers.
        /// </summary>
        bool CasAddDashes { get; }

        /// <summary>
        /// Every member of this interface is get-only, so code holding it can read the format
        /// settings but not change them.
        /// </summary>
        IUnitConversion Conversion { get; }
    }
}
