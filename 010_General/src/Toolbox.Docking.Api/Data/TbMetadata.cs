/*
 * Holds two dictionaries of endpoint metadata, one of texts by name and one of values by name.
 * They are serialized through their private fields under the contract names and exposed to callers
 * only as read-only dictionaries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Toolbox.Docking.Api.Data
{
    /// <summary>
    /// Metadata of an endpoint: text metadata and value metadata by name, as passed through the docking API.
    /// </summary>
    [DataContract(Name = "TbMetadata", Namespace = "")]
    public class TbMetadata
    {
        /// <summary>
        /// The data contract serializer writes these fields, not the read-only properties.
        /// </summary>
        [DataMember(Name = "StringMetadata")]
        Dictionary<string, string> _stringMetadata;
        [DataMember(Name = "ValueMetadata")]
        Dictionary<string, TbData> _valueMetadata;

        public TbMetadata(IReadOnlyDictionary<string, string> stringMetadata, IReadOnlyDictionary<string, TbData> valueMetadata)
        {
            // The constructor copies the given dictionaries into new ones. A null argument leaves
            // the field null, so the matching property then returns null.
            _stringMetadata = stringMetadata?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            _valueMetadata = valueMetadata?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        public IReadOnlyDictionary<string, string> StringMetadata => _stringMetadata;

        public IReadOnlyDictionary<string, TbData> ValueMetadata => _valueMetadata;
    }
}
