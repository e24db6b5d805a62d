/*
 * Holds the flags for a graph search; all defaults are false, and a copy constructor supports
 * Clone.
 */
using System;

namespace RENDALOR.MolGraph.Declarations.Search
{
    public class SearchOptions : ICloneable
    {
        public const bool DefaultExactConnectivity = false;
        public const bool DefaultExactMatch = false;
        public const bool DefaultIgnoreStereoInfo = false;
        public bool ExactConnectivity { get; set; }
        public bool IgnoreStereo { get; set; }

        private bool _exactMatch;
        /// <summary>
        /// Setting true also turns ExactConnectivity on; setting false leaves ExactConnectivity as
        /// it is.
        /// </summary>
        public bool ExactMatch
        {
            get { return _exactMatch; }
            set
            {
                if (value) ExactConnectivity = true;
                _exactMatch = value;
            }
        }

        public SearchOptions()
        {
            ExactConnectivity = DefaultExactConnectivity;
            ExactMatch = DefaultExactMatch;
            IgnoreStereo = DefaultIgnoreStereoInfo;
        }

        public SearchOptions(bool exactConnectivity)
            : this()
        {
            ExactConnectivity = exactConnectivity;
        }

        /// <summary>
        /// ExactConnectivity is copied before ExactMatch, and a true ExactMatch sets it true again,
        /// so the copy matches the source.
        /// </summary>
        public SearchOptions(SearchOptions otherOptions)
        {
            ExactConnectivity = otherOptions.ExactConnectivity;
            ExactMatch = otherOptions.ExactMatch;
            IgnoreStereo = otherOptions.IgnoreStereo;
        }

        public static SearchOptions Default()
        {
            return new SearchOptions(false);
        }

        #region ICloneable
        public object Clone()
        {
            SearchOptions newOptions = new SearchOptions(this);
            return newOptions;
        }
        #endregion
    }
}
