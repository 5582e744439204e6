using System;
using System.IO;
using System.IO.Abstractions;
using System.Security.Cryptography;

namespace GallaTor.Extensions
{
	public static class IFileInfoExtensions
	{
		/// <summary>
		/// Determines the MD5 hash of a file. Returns the result in uppercase.
		/// </summary>
		internal static string ToMD5Hash(this IFileInfo file)
		{
			// Vérification du paramètre
			if (file == null) throw new ArgumentNullException("file");

			// The file is opened read-only through its own file system, so a test file system is
			// used too.
			using (Stream fileCrypt = file.OpenRead())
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
		internal static string ToEllipsedString(this IFileInfo file, int depth)
		{
			// Vérification du paramètre
			if (file == null) throw new ArgumentNullException("file");

			char separator = Path.DirectorySeparatorChar;
			string result = file.FullName;

			int pos = result.Length;
			// Counts depth+1 separators from the right. For example, /a/b/c.txt with depth 1 gives
			// ".../b/c.txt".
			while (depth >= 0)
			{
				pos = pos > 0 ? result.LastIndexOf(separator, pos - 1) : -1;
				if (pos == -1)
					break;

				depth--;
			}

			if (pos != -1)
				return "...{0}".ToFormatInvariant(result.Substring(pos));

			// Too few separators: the path is returned whole.
			return result; // pas assez de niveaux pour ellipser

		}

		/// <summary>
		/// Renvois le dossier parent du fichier passé en paramétre en se déplacent vers le haut de l'arborescence du nombre de niveau souhaité
		/// </summary>
		internal static IDirectoryInfo GetParentDirectory(this IFileInfo file, int depth)
		{
			// Vérification du paramètre
			if (file == null) throw new ArgumentNullException("file");

			IDirectoryInfo result = file.Directory;

			// Going past the root makes result null, and the next loop step throws
			// NullReferenceException.
			for (; depth > 0; depth--)
				result = result.Parent;

			return result;
		}
	}
}
