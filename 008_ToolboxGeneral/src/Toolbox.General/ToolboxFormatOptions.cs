/*
 * Holds number and text formatting settings (culture, UI culture, list and range separators,
 * significant digits, CAS dash insertion) together with a unit conversion object. It supports
 * copying, comparison and update notification. Binary serialization skips the conversion object
 * and carries it as JSON in _conversionTransport instead. After deserialization that JSON is
 * turned back into a ConversionsOptions, with an IFamilyGroup from the StructureMap container
 * passed as serializer context. Update copies another instance's values and then raises
 * OptionsUpdated.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using RENDALOR.OptionsDefinitions;
using RENDALOR.OptionsDefinitions.Abstraction;
using RENDALOR.StructureMap;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using RENDALOR.UoM.Options;

namespace Toolbox.General
{
   [Serializable]
    public class ToolboxFormatOptions : Options, IToolboxFormatOptions
    {
        /// <summary>
        /// Left out of binary serialization. OnSerializing writes it to _conversionTransport as
        /// JSON, and OnDeserializedMethod rebuilds it from there.
        /// </summary>
        [NonSerialized]
        private IUnitConversion _conversions;
        private string _conversionTransport;
        private CultureInfo _currentCulture;
        private CultureInfo _currentUiCulture;
        private string _listSeparator;
        private string _rangeSeparator;
        private int _significantDigits;
        private bool _casAddDashes;

        
        /// <summary>
        /// With no culture given, formatting and UI culture come separately from the current
        /// thread. With a culture given, both are set to that same instance. The separators and
        /// digits then get their defaults.
        /// </summary>
        public ToolboxFormatOptions(CultureInfo culture = null)
        {
            if (culture == null)
            {
                CurrentCulture = CultureInfo.CurrentCulture;
                CurrentUiCulture = CultureInfo.CurrentUICulture;
            }
            else
            {
                CurrentCulture = culture;
                CurrentUiCulture = culture;
            }
            SetPreDefined();
        }

        /// <summary>
        /// Copies through Assign, which clones the cultures but shares the same Conversion object
        /// with origin. Both cultures of origin must be non-null.
        /// </summary>
        public ToolboxFormatOptions(ToolboxFormatOptions origin)
        {
            Assign(origin);
        }        

        public CultureInfo CurrentCulture
        {
            get { return _currentCulture; }
            private set { _currentCulture = value; }
        }

        public CultureInfo CurrentUiCulture
        {
            get { return _currentUiCulture; }
            private set { _currentUiCulture = value; }
        }


        public int SignificantDigits
        {
            get { return _significantDigits; }
            set { _significantDigits = value; }
        }

        public string ListSeparator
        {
            get { return _listSeparator; }
            set { _listSeparator = value; }
        }

        public string RangeSeparator
        {
            get { return _rangeSeparator; }
            set { _rangeSeparator = value; }
        }

        public bool CasAddDashes
        {
            get { return _casAddDashes; }
            set { _casAddDashes = value; }
        }

        public IUnitConversion Conversion
        {
            get { return _conversions; }
            set { _conversions = value; }
        }

        public override void SetDefaultOptions()
        {
            SetPreDefined();
        }

        /// <summary>
        /// Gives ";" as list separator, "÷" as range separator, three significant digits and CAS
        /// dashes on. Cultures and Conversion are left untouched, so SetDefaultOptions does not
        /// reset them.
        /// </summary>
        private void SetPreDefined()
        {           
            _listSeparator = ";";
            _rangeSeparator = "÷";
            _significantDigits = 3;
            _casAddDashes = true;
        }

        public override object Clone()
        {
            return new ToolboxFormatOptions(this);
        }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            if (_conversions != null)
                _conversionTransport = JsonConvert.SerializeObject(_conversions);
        }

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Without transport JSON, _conversions keeps its default of null after
            // deserialization.
            if (_conversionTransport == null)
                return;
            var settings = new JsonSerializerSettings();
            var familyContainer = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
            settings.Context = new StreamingContext(StreamingContextStates.All, familyContainer);
            // Always rebuilt as the concrete ConversionsOptions type. The transport string is then
            // cleared, so only the live object holds the data.
            _conversions = JsonConvert.DeserializeObject<ConversionsOptions>(_conversionTransport, settings);
            _conversionTransport = null;
        }

        public override void Update(IOption option)
        {
            // The direct cast throws InvalidCastException for any other IOption type. The event is
            // raised only after every value has been copied.
            var origin = (ToolboxFormatOptions)option;
            Assign(origin);
            if (OptionsUpdated != null)
                OptionsUpdated(this, new OptionsUpdatedEventArgs(origin));
        }

        private void Assign(IToolboxFormatOptions origin)
        {
            SignificantDigits = origin.SignificantDigits;
            ListSeparator = origin.ListSeparator;
            RangeSeparator = origin.RangeSeparator;
            CasAddDashes = origin.CasAddDashes;
            Conversion = origin.Conversion;
            CurrentUiCulture = (CultureInfo)origin.CurrentUiCulture.Clone();
            CurrentCulture = (CultureInfo)origin.CurrentCulture.Clone();
        }

        /// <summary>
        /// Returns true if any scalar or culture differs, or if Conversion is not equal by
        /// object.Equals. The Debug.Assert runs only in debug builds, so the argument must be a
        /// ToolboxFormatOptions.
        /// </summary>
        public override bool IsDifferentFrom(IOption option)
        {
            var origin = option as ToolboxFormatOptions;
            Debug.Assert(origin != null, "ToolboxFormatOptions are null");
            return !(SignificantDigits == origin.SignificantDigits &&
                     ListSeparator == origin.ListSeparator &&
                     RangeSeparator == origin.RangeSeparator &&
                     CasAddDashes == origin.CasAddDashes &&
                     CurrentCulture.Equals(origin.CurrentCulture) &&
                     CurrentUiCulture.Equals(origin.CurrentUiCulture)) || 
                     !Equals(Conversion, origin.Conversion);
        }

        /// <summary>
        /// Excluded from serialization, so subscribers are not written with the options and are
        /// absent after deserialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<OptionsUpdatedEventArgs> OptionsUpdated;
    }
}
