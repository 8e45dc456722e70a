/*
 * Element counts used as inline marshalling sizes for the file ID, item table, product name and
 * rolling-code arrays.
 */
namespace GarraFen
{
    public static class InfoItemSize
    {
        public const int FileIDSize = 12;
        public const int ItemInfoSize = 10;
        public const int ProductNameSize = 20;
        public const int RollingCodeSize = 8;
    }
}
