using System.Globalization;

namespace GallaTor.Extensions
{
    public static class Int32Extensions
    {
        /// <summary>
        /// Ecrit le nombre avec la culture invariante, sans séparateur de milliers.
        /// </summary>
        public static string ToNumberInvariantString(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
