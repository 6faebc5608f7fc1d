/*
 * String constants; as const values they are compiled into callers, which must be rebuilt after
 * any change.
 */
namespace Toolbox.General.PGRawRepresntation
{
    public class PGRawConsts
    {
        public const string Source = "source";
        public const string SourceStat = "statistics";
        public const string Substances = "substances";
        public const string iuclid_substances = "iuclid";
    }
}
