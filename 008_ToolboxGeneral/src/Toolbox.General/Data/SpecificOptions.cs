/*
 * Cloneable holder for a free-form options string, compared case-insensitively.
 */
using System;

namespace Toolbox.General.Data
{
    [Serializable]
    public class SpecificOptions : ICloneable
    {
        public SpecificOptions()
        {
        }

        public SpecificOptions(SpecificOptions other)
        {
            Options = other.Options;
        }

        /// <summary>
        /// Starts empty, but the setter accepts null, which Equals and GetHashCode handle.
        /// </summary>
        private string _options = "";

        public string Options
        {
            get { return _options; }
            set { _options = value; }
        }

        #region Implementation of ICloneable

        public virtual object Clone()
        {
            SpecificOptions clone = new SpecificOptions();
            clone.Options = _options;

            return clone;
        }

        #endregion

        #region -- Equals --

        public override string ToString()
        {
            return _options;
        }

        /// <summary>
        /// An argument that is not a SpecificOptions becomes null through the as cast and compares
        /// unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            SpecificOptions o = obj as SpecificOptions;

            return Equals(o);
        }

        public bool Equals(SpecificOptions other)
        {
            if (other == null)
                return false;

            if (Options == null)
                return other.Options == null;

            // Uses invariant-culture, case-insensitive comparison, so "Fast" equals "fast".
            return Options.Equals(other.Options, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            if (_options == null)
                return 0;
            // Hashes with the same comparer Equals uses, so objects that compare equal hash
            // equally.
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(_options);
        }

        #endregion
    }

}
