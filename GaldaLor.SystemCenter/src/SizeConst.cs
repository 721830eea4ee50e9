/*
 * Binary byte multipliers, in steps of 1024, and the matching unit label strings.
 */
namespace GaldaLor.SystemCenter
{
    public static class SizeConst
    {
        public const long KiloByte = 1024;
        public const long MegaByte = 1024 * 1024;
        public const long GigaByte = 1024 * 1024 * 1024;
        /// <summary>
        /// The cast makes the product long, since 1024^4 overflows int; the gigabyte value,
        /// 1073741824, still fits in int.
        /// </summary>
        public const long TeraByte = (long)1024 * 1024 * 1024 * 1024;

        //units
        public const string TB = "TB";
        public const string GB = "GB";
        public const string MB = "MB";
        public const string KB = "KB";
        public const string Bytes = "Bytes";
    }
}
