/*
 * Holds formatting settings as one options object that can be cloned, compared, updated in place
 * and binary-serialized. The settings are the formatting and UI culture names, the list and range
 * separators, the significant digits, the CAS dash flag and a unit conversion. Cultures are kept
 * only as names, so they serialize as plain strings. The conversion is left out of the binary
 * stream and travels as JSON in _conversionTransport. That text is written just before
 * serialization and turned back into a ConversionsOptions just after deserialization. Update
 * copies another instance through Assign and then raises OptionsUpdated.
 */
using System;
using RENDALOR.OptionsDefinitions;
using RENDALOR.OptionsDefinitions.Abstraction;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using System.Globalization;
using System.Runtime.Serialization;
using RENDALOR.Tools;
using Newtonsoft.Json;
using RENDALOR.UoM.Options;
using RENDALOR.StructureMap2;

namespace Toolbox.General
{
    [Serializable]
    public class ToolboxFormatOptions : Options, IToolboxFormatOptions
    {
        /// <summary>
        /// Excluded from the binary stream; OnSerializing and OnDeserializedMethod carry the
        /// conversion through _conversionTransport instead.
        /// </summary>
        [NonSerialized]
        private IUnitConversion _conversions;
        /// <summary>
        /// JSON text of the conversion; it is filled just before serialization and set back to null
        /// once the conversion has been rebuilt on the receiving side.
        /// </summary>
        private string _conversionTransport;
        private string _currentCultureName;
        private string _currentUiCultureName;
        private string _listSeparator;
        private string _rangeSeparator;
        private int _significantDigits;
        private bool _casAddDashes;

        /// <summary>
        /// With no culture, the formatting and UI cultures follow the current thread; a given
        /// culture sets both. The separators, digits and dash flag then get their predefined
        /// values.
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
        /// Copies every setting from origin without applying the predefined values first; Clone
        /// relies on this to produce a full copy.
        /// </summary>
        public ToolboxFormatOptions(ToolboxFormatOptions origin)
        {
            Assign(origin);
        }

        public CultureInfo CurrentCulture
        {
            // Builds a new CultureInfo from the stored name on each read, so changing the returned
            // object does not change these options.
            get => new(_currentCultureName);
            set => _currentCultureName = value.Name;
        }

        public CultureInfo CurrentUiCulture
        {
            get => new(_currentUiCultureName);
            set => _currentUiCultureName = value.Name;
        }

        public int SignificantDigits
        {
            get => _significantDigits;
            set => _significantDigits = value;
        }

        public string ListSeparator
        {
            get => _listSeparator; 
            set => _listSeparator = value;
        }

        public string RangeSeparator
        {
            get => _rangeSeparator;
            set => _rangeSeparator = value;
        }

        public bool CasAddDashes
        {
            get => _casAddDashes;
            set => _casAddDashes = value;
        }

        public IUnitConversion Conversion
        {
            get => _conversions;
            set => _conversions = value;
        }

        public override void SetDefaultOptions()
        {
            SetPreDefined();
        }

        /// <summary>
        /// Only the separators, digits and dash flag are reset; cultures and the conversion are not
        /// touched, so SetDefaultOptions keeps them as they were.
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
        void OnSerializing(StreamingContext context)
        {
            if (_conversions != null)
            {
                _conversionTransport = JsonConvert.SerializeObject(_conversions);
            }
        }

        [OnDeserialized]
        void OnDeserializedMethod(StreamingContext context)
        {
            if (_conversionTransport != null)
            {
                // The deserializer's context carries the family group taken from the container, so
                // code that runs while the ConversionsOptions is rebuilt can reach it through that
                // context.
                var settings = new JsonSerializerSettings();
                var familyGr = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
                settings.Context = new StreamingContext((StreamingContextStates)255, familyGr);
                _conversions = JsonConvert.DeserializeObject<ConversionsOptions>(_conversionTransport, settings);
                _conversionTransport = null;
            }
        }

        /// <summary>
        /// The field target puts the attribute on the event's backing delegate, so subscribers are
        /// not written into the binary stream.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<OptionsUpdatedEventArgs> OptionsUpdated;
        /// <summary>
        /// Throws InvalidCastException unless option is a ToolboxFormatOptions. Handlers receive
        /// the source option, and by then this instance already holds its values.
        /// </summary>
        public override void Update(IOption option)
        {
            var toolboxFormatOption = (ToolboxFormatOptions)option;

            Assign(toolboxFormatOption);
            OptionsUpdated?.Invoke(this, new OptionsUpdatedEventArgs(toolboxFormatOption));
        }

        private void Assign(IToolboxFormatOptions origin)
        {
            SignificantDigits = origin.SignificantDigits;
            ListSeparator = origin.ListSeparator;
            RangeSeparator = origin.RangeSeparator;
            CasAddDashes = origin.CasAddDashes;
            // The conversion is assigned as is, so both option sets refer to the same conversion
            // object; the cultures are cloned and stored by name.
            Conversion = origin.Conversion;
            CurrentUiCulture = (CultureInfo)origin.CurrentUiCulture.Clone();
            CurrentCulture = (CultureInfo)origin.CurrentCulture.Clone();
        }

        /// <summary>
        /// Conversion is compared with object.Equals, so two distinct conversion objects count as
        /// different unless their type overrides Equals.
        /// </summary>
        public override bool IsDifferentFrom(IOption option)
        {
            var tbFormat = option as ToolboxFormatOptions;

            return SignificantDigits != tbFormat.SignificantDigits || ListSeparator != tbFormat.ListSeparator ||
                RangeSeparator != tbFormat.RangeSeparator || CasAddDashes != tbFormat.CasAddDashes ||
                !CurrentCulture.Equals(tbFormat.CurrentCulture) || !CurrentUiCulture.Equals(tbFormat.CurrentUiCulture) ||
                !Equals(Conversion, tbFormat.Conversion);
        }
    }
}
