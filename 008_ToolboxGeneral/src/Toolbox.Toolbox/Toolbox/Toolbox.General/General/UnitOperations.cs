using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Options;
using Newtonsoft.Json;
using RENDALOR.StructureMap;
using RENDALOR.Tools.Utilities;
using System.Globalization;

namespace Toolbox.General.Helper
{
    public static class UnitOperations
    {
        #region Fields

        private static IFamilyGroup _familyGroup;

        #endregion

        #region Properties

        public static IFamilyGroup FamilyGroup {
            get {
                // Resolved from the container on first use and then cached. There is no lock, so
                // concurrent first calls may each resolve an instance.
                if (_familyGroup == null)
                    _familyGroup = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
                return _familyGroup;
            }
        }

        #endregion

        public static IUnitInfo TryParse(string expr)
        {
            // The result is null only when nothing was found, i.e. when expr is empty or
            // whitespace. A value with no unit text returns NoUnit.UnknownDataType.
            if (TryParse(expr, out var value, out var unit))
                return unit;
            return null;
        }

        /// <summary>
        /// Tries to match a numeric value with a unit dahandle
        /// Examples: 200.02 ug, 30.23E+03 ug, 0.45e-03 L, ug /L, mg, CFU, g/m2/d
        /// </summary>
        /// <param name="expr">The string expression to evaluate</param>
        /// <param name="value">The numeric value if found</param>
        /// <param name="unit">The <see cref="IUnitInfo"/> if found</param>
        /// <returns>True if one or both were found</returns>
        public static bool TryParse(string expr, out double? value, out IUnitInfo unit)
        {
            value = null;
            unit = NoUnit.UnknownDataType;
            expr = expr.Trim();
            bool foundValue = false;
            bool foundUnit = false;
            int len = 0;
            // Every prefix is tried and the longest parsable one kept, because a partial exponent
            // such as "30.23E" fails while "30.23E+03" parses. NumberStyles.Float allows trailing
            // white space, so "200.02 ug" gives len 7 and a unit of "ug".
            for (int i = 1; i <= expr.Length; i++)
            {
                string si = expr.Substring(0, i);
                if (double.TryParse(si, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var _))
                {
                    len = i;
                    foundValue = true;
                }
            }

            if (foundValue)
                value = double.Parse(expr.Substring(0, len), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
            // Whatever follows the number is taken as the unit text. foundUnit is set regardless
            // of what Unit returns.
            if (len < expr.Length)
            {
                string uni = expr.Substring(len);
                unit = FamilyGroup.Unit(uni);
                foundUnit = true;
            }

            return foundValue | foundUnit;
        }
    }
}
