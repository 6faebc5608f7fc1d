using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Services.Symbols
{
    /// <summary>
    /// The symbols of the parameters of a gap filling state: their paths and the values of the state's information.
    /// </summary>
    public class SymbolsToolbooxService
    {
        private readonly Dictionary<string, int> _values = new Dictionary<string, int>();

        public static SymbolsToolbooxService Symbols { get; } = new SymbolsToolbooxService();

        /// <summary>
        /// The path of a parameter of the state.
        /// </summary>
        public string GfStateParameterPaths(string name) => "GfState/" + name;

        /// <summary>
        /// The value (number) of a parameter of the state's information, the same for one name.
        /// </summary>
        public int GfStateInfoParameterValues(string name)
        {
            if (!_values.TryGetValue(name, out var value))
            {
                _values[name] = value = _values.Count + 1;
            }

            return value;
        }
    }
}
