/*
 * Carries a substance's named extra identifiers as numeric and text lists, and turns them into
 * IntegerId and StringId objects on demand. PGRawAdditionalIdSubatance adds an integer Id to a
 * name and value pair and can strip it back to the bare pair.
 */
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Substance.Id;

namespace Toolbox.General.PGRawRepresntation
{
    public class PGRawAdditionalId<T>
    {
        public string Name { get; set; }
        public T Value { get; set; }
    }

    public class PGRawAdditionalIdSubatance<T> : PGRawAdditionalId<T>
    {
        public int Id { get; set; }

        /// <summary>
        /// Builds a new base-class instance with Name and Value only, so the Id is not carried
        /// over.
        /// </summary>
        public PGRawAdditionalId<T> ToAdditionaId()
        {
            var x = new PGRawAdditionalId<T>()
                        {
                            Name = this.Name,
                            Value = this.Value
                        };

            return x;
        }
    }

    public class PGRawAdditionalIds
    {
        public List<PGRawAdditionalId<long>> IntIds { get; set; } = new List<PGRawAdditionalId<long>>();
        public List<PGRawAdditionalId<string>> TextIds { get; set; } = new List<PGRawAdditionalId<string>>();


        /// <summary>
        /// A null list yields an empty sequence. Otherwise Select is lazy, so new IntegerId objects
        /// are built each time the result is enumerated.
        /// </summary>
        public IEnumerable<IntegerId> GetIntegerIds()
        {
            return IntIds == null ? Enumerable.Empty<IntegerId>() : IntIds.Select(i => new IntegerId(i.Name, i.Value));
        }

        public IEnumerable<StringId> GetStringIds()
        {
            return TextIds == null ? Enumerable.Empty<StringId>() : TextIds.Select(i => new StringId(i.Name, i.Value));
        }
    }
}
