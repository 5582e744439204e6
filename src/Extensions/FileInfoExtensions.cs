using System;
using System.IO;
using System.Security.Cryptography;

namespace GallaTor.Extensions
{
    public static class FileInfoExtensions
    {
        /// <summary>
        /// Determines the MD5 hash of a file. Returns the result in uppercase.
        /// </summary>
        public static string ToMD5Hash(this FileInfo file)
        {
            // Vérification du paramètre
            if (file == null) throw new ArgumentNullException("file");

            // The file is opened read-only. A missing file throws FileNotFoundException.
            using (FileStream fileCrypt = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
            {
                using (MD5 md5 = MD5.Create())
                {
                    byte[] arrayResult = md5.ComputeHash(fileCrypt);

                    // Conversion en hexadecimal
                    return arrayResult.ToUpperHexString();
                }
            }
        }

        /// <summary>
        /// Renvois le chemin en l'ellipsant sur le nombre de niveau demandé
        /// </summary>
        /// <param name="depth">nombre d'éléments à garder (à partir du dernier élément de droite)</param>
        public static string ToEllipsedString(this FileInfo file, int depth)
        {
            // Vérification du paramètre
            if (file == null) throw new ArgumentNullException("file");
            
            char separator = Path.DirectorySeparatorChar;
            string result = file.FullName;

            int pos = result.Length;
            // The loop finds depth+1 separators from the right, so depth extra levels are kept
            // before the file name. For example, C:\a\b\c.txt with depth 1 gives "...\b\c.txt".
            while (depth >= 0)
            {
                // The search starts just before the last separator it found, so the same separator
                // is never counted twice.
                pos = pos > 0 ? result.LastIndexOf(separator, pos - 1) : -1;
                if (pos == -1)
                    break;
                
                depth--;
            }

            if (pos != -1)
                return "...{0}".ToFormatInvariant(result.Substring(pos, result.Length - pos));

            // When there are too few separators, the full path is returned unshortened.
            return result; // pas assez de niveaux pour ellipser
     
        }

        /// <summary>
        /// Renvois le dossier parent du fichier passé en paramétre en se déplacent vers le haut de l'arborescence du nombre de niveau souhaité
        /// </summary>
        public static DirectoryInfo GetParentDirectory(this FileInfo file, int depth)
        {
            // Vérification du paramètre
            if (file == null) throw new ArgumentNullException("file");

            DirectoryInfo result = file.Directory;
            
            // A depth of 0 or less gives the file's own directory. Going above the root makes
            // result null, and the next Parent access then throws.
            for (;depth > 0;depth--)
                result = result.Parent;

            return result;
        }
    }
}
