using System;

namespace GallaTor.Extensions
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Ecrit les octets en hexadécimal, en majuscules, deux caractères par octet.
        /// </summary>
        public static string ToUpperHexString(this byte[] bytes)
        {
            return Convert.ToHexString(bytes);
        }
    }
}
