/*
 * These sort keys make CompareTo place text metadata before numeric metadata.
 */
namespace Toolbox.General.Metadata
{
    public static class MetaDataSortOrder
    {
        public static  int StrinMetaDataOrder = 1;
        public static  int NumMetaDataOrder = 2;
    }
}
