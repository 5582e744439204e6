/*
 * Extension methods on DirectoryInfo that copy a whole directory tree into another location and
 * prune empty directories under a given one, including that directory itself. The copy first
 * creates the destination and any missing ancestors, then recreates each subdirectory and copies
 * each file. The pruning walks the tree depth-first, so a parent emptied by deleting its children
 * is removed as well.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GallaTor.Extensions
{
    public static class DirectoryInfoExtensions
    {
        /// <summary>
        /// Copy directory and all subdirectories recursively
        /// </summary>
        /// <param name="source">Source directory</param>
        /// <param name="dest">Destination directory</param>
        public static void CopyToRecursively(this DirectoryInfo source, DirectoryInfo dest)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (dest == null) throw new ArgumentNullException("dest");

            // Ancestors of dest are pushed from dest up to the root, so popping them creates the
            // missing ones from the root downwards.
            Stack<DirectoryInfo> parents = new Stack<DirectoryInfo>();

            // First create the destination dir
            DirectoryInfo anotherDir = dest;
            while (anotherDir != null)
            {
                parents.Push(anotherDir);
                anotherDir = anotherDir.Parent;
            }

            while (parents.Count > 0)
            {
                anotherDir = parents.Pop();
                // Refresh drops cached state so that Exists reflects the disk at this moment.
                anotherDir.Refresh();

                if (!anotherDir.Exists)
                    anotherDir.Create();
            }

            // Copy all contents
            foreach (string dirPath in Directory.GetDirectories(source.FullName, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dirPath.Replace(source.FullName, dest.FullName));

            // Each target path is built by replacing the source path with the destination path.
            // With source /data/a and dest /bak/b, the file /data/a/x/f.txt goes to
            // /bak/b/x/f.txt; existing files are overwritten.
            foreach (string newPath in Directory.GetFiles(source.FullName, "*.*", SearchOption.AllDirectories))
                File.Copy(newPath, newPath.Replace(source.FullName, dest.FullName), true);

        }

        /// <summary>
        /// Remove empty directories form source
        /// </summary>
        public static void RemoveEmptyDirectories(this DirectoryInfo dir)
        {
            if (dir == null) throw new ArgumentNullException("dir");
            
            TryRemoveEmptyDirectory(dir);
        }
        private static bool TryRemoveEmptyDirectory(DirectoryInfo dir)
        {
            bool isEmpty = false;

            // A directory that no longer exists counts as already removed.
            if (!Directory.Exists(dir.FullName))
                return true; // Directory was deleted 

            // Scan subfolders
            if (Directory.GetDirectories(dir.FullName).Length > 0)
            {
                string[] subFolders = Directory.GetDirectories(dir.FullName);

                // If directory is empty recursively remove it and all empty parent folders
                foreach (string subFolder in subFolders)
                {
                    TryRemoveEmptyDirectory(new DirectoryInfo(subFolder));
                }
            }
            
            // Contents are listed again because the recursion may have just deleted every
            // subfolder. With a/b/c all empty, c is deleted first, then b, then a itself.
            if ((Directory.GetDirectories(dir.FullName).Length == 0) && (Directory.GetFiles(dir.FullName, "*.*", SearchOption.TopDirectoryOnly).Length == 0))
            {
                Directory.Delete(dir.FullName);
                isEmpty = true;
            }

            return isEmpty;
        }
    }
}
