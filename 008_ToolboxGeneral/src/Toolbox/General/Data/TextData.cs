/*
 * Holds a label and text value pair, fixed at construction and exposed only through read-only
 * properties.
 */
using System;

namespace Toolbox.General.Substance.Data
{
    [Serializable]
    public class TextData
    {
        private readonly string _label;
        private readonly string _value;

        #region Constructors
        /// <summary>
        /// The name argument becomes Label; null values are stored unchecked.
        /// </summary>
        public TextData(string name, string value)
        {
            _label = name;
            _value = value;
        }
        #endregion

        #region Properties
        public string Label
        {
            get { return _label; }
        }

        public string Value
        {
            get { return _value; }
        }
        #endregion
    }
}
