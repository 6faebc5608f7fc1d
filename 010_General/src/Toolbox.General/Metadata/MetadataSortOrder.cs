/*
 * Two mutable static sort values: string metadata 1, numeric metadata 2.
 */
namespace Toolbox.General.Metadata
{
    public static class MetaDataSortOrder
    {
        public static int StrinMetaDataOrder = 1;
        public static int NumMetaDataOrder = 2;
    }
}
