/*
 * Runs the same copy and pruning logic as the DirectoryInfo extensions, but through
 * System.IO.Abstractions. It therefore works on whatever IFileSystem the directory belongs to,
 * such as an in-memory one. Every file and directory operation goes through the FileSystem
 * property of source or dir instead of static System.IO calls. The methods are internal, so only
 * this assembly can call them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;

namespace GallaTor.Extensions
{
	public static class IDirectoryInfoExtensions
	{
		/// <summary>
		/// Copy directory and all subdirectories recursively
		/// </summary>
		/// <param name="source">Source directory</param>
		/// <param name="dest">Destination directory</param>
		internal static void CopyToRecursively(this IDirectoryInfo source, IDirectoryInfo dest)
		{
			if (source == null) throw new ArgumentNullException("source");
			if (dest == null) throw new ArgumentNullException("dest");

			Stack<IDirectoryInfo> parents = [];

			// First create the destination dir
			IDirectoryInfo anotherDir = dest;
			// Walks from dest up to the root; popping then creates the missing ancestors from the
			// top down.
			while (anotherDir != null)
			{
				parents.Push(anotherDir);
				anotherDir = anotherDir.Parent;
			}

			while (parents.Count > 0)
			{
				anotherDir = parents.Pop();
				anotherDir.Refresh();

				if (!anotherDir.Exists)
					anotherDir.Create();
			}

			// Copy all contents
			IFileSystem fileSystem = source.FileSystem;
			// Listing, creation and copying all use source's file system. Each target path swaps
			// the source prefix for dest's path, and files already there are overwritten.
			foreach (string dirPath in fileSystem.Directory.GetDirectories(source.FullName, "*", SearchOption.AllDirectories))
				fileSystem.Directory.CreateDirectory(dirPath.Replace(source.FullName, dest.FullName));

			foreach (string newPath in fileSystem.Directory.GetFiles(source.FullName, "*.*", SearchOption.AllDirectories))
				fileSystem.File.Copy(newPath, newPath.Replace(source.FullName, dest.FullName), true);

		}

		/// <summary>
		/// Remove empty directories form source
		/// </summary>
		internal static void RemoveEmptyDirectories(this IDirectoryInfo dir)
		{
			if (dir == null) throw new ArgumentNullException("dir");

			TryRemoveEmptyDirectory(dir);
		}
		private static bool TryRemoveEmptyDirectory(IDirectoryInfo dir)
		{
			bool isEmpty = false;

			IFileSystem fileSystem = dir.FileSystem;
			if (!fileSystem.Directory.Exists(dir.FullName))
				return true; // Directory was deleted 

			// Scan subfolders
			if (fileSystem.Directory.GetDirectories(dir.FullName).Length > 0)
			{
				string[] subFolders = fileSystem.Directory.GetDirectories(dir.FullName);

				// If directory is empty recursively remove it and all empty parent folders
				foreach (string subFolder in subFolders)
				{
					// Each subfolder path is wrapped through the same file system, so the
					// recursion never leaves it.
					TryRemoveEmptyDirectory(fileSystem.DirectoryInfo.New(subFolder));
				}
			}

			// Checked again after the recursion, since the children may have been deleted. Only a
			// directory with no subfolders and no files is deleted, and the delete is not
			// recursive.
			if ((fileSystem.Directory.GetDirectories(dir.FullName).Length == 0) && (fileSystem.Directory.GetFiles(dir.FullName, "*.*", SearchOption.TopDirectoryOnly).Length == 0))
			{
				fileSystem.Directory.Delete(dir.FullName);
				isEmpty = true;
			}

			return isEmpty;
		}
	}
}
