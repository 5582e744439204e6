using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace GallaTor.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Remplace les paramètres de substitution du texte, avec la culture courante. Sans
        /// paramètre, le texte est rendu tel quel.
        /// </summary>
        public static string ToFormat(this string format, params object[] args)
        {
            if (args == null || args.Length == 0)
                return format;

            return string.Format(CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>
        /// Remplace les paramètres de substitution du texte, avec la culture invariante. Sans
        /// paramètre, le texte est rendu tel quel.
        /// </summary>
        public static string ToFormatInvariant(this string format, params object[] args)
        {
            if (args == null || args.Length == 0)
                return format;

            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Convertit un masque de fichier en expression régulière : '*' remplace une suite de
        /// caractères quelconque, '?' un seul caractère, le reste est pris tel quel. Le masque
        /// doit couvrir tout le texte, sans tenir compte de la casse.
        /// </summary>
        public static Regex FilePatternToRegex(this string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
                throw new ArgumentException(CB_Extensions.Convert_PatternIsEmpty, nameof(pattern));

            if (pattern.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                throw new ArgumentException(CB_Extensions.Convert_PatternContainsIllegalCharacters, nameof(pattern));

            var sb = new StringBuilder("^");
            foreach (char c in pattern)
            {
                if (c == '*')
                    sb.Append(".*");
                else if (c == '?')
                    sb.Append('.');
                else
                    sb.Append(Regex.Escape(c.ToString()));
            }
            sb.Append('$');

            return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
