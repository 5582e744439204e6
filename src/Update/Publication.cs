/*
 * Builds, loads and compares catalogs of the files that make up a published application, for an
 * update process. The catalog in _catalog is filled in one of three ways: LoadXmlFile or
 * LoadZipFile read a saved XML statement; SaveFilesToXml or SaveFilesToZip scan a folder, relay
 * per-file progress through FileProcessed and write the statement, zipped or not; the internal
 * constructor scans a folder with given extensions and writes nothing. Compare then takes a local
 * and a reference publication and returns the file Ids to download and to delete. Files and
 * Extensions return null until one of these has run, and Compare and the private lookups need both
 * catalogs filled.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.IO.Compression;
using System.IO.Abstractions;
using System.Diagnostics.CodeAnalysis;
using GallaTor.Extensions;

namespace GallaTor.Update
{
    /// <summary>
    /// Represente les fichiers d'une ressource Web.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2302:FlagServiceProviders", Justification = "Pour éviter de faire planter les solution VS.")]
    public sealed class Publication
    {
        /// <summary>
        /// Evenement déclenché à chaque itération sur un fichier du catalogue.
        /// </summary>
        public event EventHandler<FileProcessEventArgs>? FileProcessed;

        /// <summary>
        /// Raises FileProcessed for subscribers of this instance; with no subscriber the
        /// null-conditional call does nothing.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
        private void OnFileProcessed(FileProcessEventArgs e)
        {
            FileProcessed?.Invoke(this, e);
        }

        /// <summary>
        /// Used for the temporary folder and the ZIP file paths; every constructor here creates a
        /// real file system.
        /// </summary>
        private readonly IFileSystem _fileSystem;

        /// <summary>
        /// Null until a load or save method or the internal constructor fills it; each later call
        /// replaces the whole catalog.
        /// </summary>
        private PublicationCatalog? _catalog;
        private readonly string _appName;

        /// <summary>
        /// Creation d'une instance de ressource Web.
        /// </summary>
        /// <param name="appName">Nom de la ressource Web.</param>
        public Publication(string appName)
        {
            // The catalog stays null, so one of the Load or Save methods must run before Files,
            // Extensions or Compare are used.
            _fileSystem = new FileSystem();
            _appName = appName;
            _catalog = null;
        }


        /// <summary>
        /// Scans the folder at once; no progress handler is attached, so FileProcessed is not
        /// raised, and no XML statement is written.
        /// </summary>
        internal Publication(string appName, IDirectoryInfo dir, IEnumerable<ExtensionPublication> allowedExtensions)
        {
            _fileSystem = new FileSystem();
            _appName = appName;

            if (dir == null)
            {
                throw new ArgumentNullException(nameof(dir));
            }

            if (allowedExtensions == null)
            {
                throw new ArgumentNullException(nameof(allowedExtensions));
            }

            if (!dir.Exists)
            {
                throw new InvalidOperationException(CB_Update.Publication_SaveFilesTo_DirNotExists.ToFormatInvariant(dir.FullName));
            }

            // Only the extension strings are kept; ProcessFiles then puts each one in a
            // leading-dot form, so "dll" and "x.dll" both become ".dll".
            List<string> exts = new List<string>();

            foreach (ExtensionPublication extPub in allowedExtensions)
            {
                exts.Add(extPub.Extension);
            }

            // A null publish folder means no sub-folder is excluded from the scan.
            _catalog = new PublicationCatalog(dir.GetFiles("*.*", SearchOption.AllDirectories), dir, exts, null);
            _catalog.ProcessFiles();
        }

        /// <summary>
        /// Nom du fichier archive ZIP.
        /// </summary>
        public string ZipFileName
        {
            get
            {
                // For an appName of "Gest" this gives "Gest_Update.zip", the archive that
                // SaveFilesToZip writes into the scanned folder.
                return "{0}_Update.zip".ToFormatInvariant(_appName);
            }
        }

        /// <summary>
        /// Nom du fichier XML de configuration.
        /// </summary>
        public string XmlFileName
        {
            get
            {
                // For "Gest" this gives "Gest.xml", the same name PublicationCatalog.BuildXmlFile
                // writes, which is how LoadZipFile finds the statement after extraction.
                return "{0}.xml".ToFormatInvariant(_appName);
            }
        }

        /// <summary>
        /// Liste des fichiers de la ressource Web.
        /// </summary>
        public IEnumerable<FichierPublication>? Files
        {
            get
            {
                if (_catalog == null)
                {
                    return null;
                }
                else
                {
                    return _catalog.Files;
                }
            }
        }

        /// <summary>
        /// Liste des extensions de la ressource Web.
        /// </summary>
        public IEnumerable<ExtensionPublication>? Extensions
        {
            get
            {
                if (_catalog == null)
                {
                    return null;
                }
                else
                {
                    return _catalog.Extensions;
                }
            }
        }

        /// <summary>
        /// Charge les informations de la ressource à partir du fichier de statement XML compresse en fichier archive ZIP.
        /// </summary>
        /// <param name="zFile">Fichier Archive.</param>
        public void LoadZipFile(IFileInfo zFile)
        {
            if (zFile == null)
            {
                throw new ArgumentNullException(nameof(zFile));
            }

            if (!zFile.Exists)
            {
                throw new InvalidOperationException(CB_Update.Publication_LoadZipFile_ZipNotExists.ToFormat(zFile.FullName));
            }

            // A fixed folder under the system temp path, so every instance and every call shares
            // it.
            string tempDir = _fileSystem.Path.Combine(_fileSystem.Path.GetTempPath(), "CBUpdate");
            IFileInfo xmlFile = _fileSystem.FileInfo.New(_fileSystem.Path.Combine(tempDir, this.XmlFileName));

            // A leftover statement is deleted first, so the Exists check after extraction proves
            // this archive supplied it.
            if (xmlFile.Exists)
            {
                xmlFile.Delete();
            }

            if (!_fileSystem.Directory.Exists(tempDir))
            {
                _fileSystem.Directory.CreateDirectory(tempDir);
            }

            using (ZipArchive archive = ZipFile.OpenRead(zFile.FullName))
            {
                // Entries left in tempDir by an earlier load that failed are overwritten.
                archive.ExtractToDirectory(tempDir, true);
            }

            // IFileInfo caches its state, so without Refresh Exists would still show the state
            // from before extraction.
            xmlFile.Refresh();

            // Thrown when the archive has no entry named XmlFileName at its root.
            if (!xmlFile.Exists)
            {
                throw new InvalidOperationException(CB_Update.Publication_LoadZipFile_ConfigFileNotExists.ToFormat(xmlFile.FullName));
            }

            // The catalog is built before the cleanup below, so the XML is fully read before it is
            // deleted.
            _catalog = new PublicationCatalog(xmlFile, _appName);

            xmlFile.Delete();
            // Deletes the whole temporary folder recursively, including any other entries the
            // archive held.
            _fileSystem.Directory.Delete(tempDir, true);
        }

        /// <summary>
        /// Charge les informations de la ressource à partir du fichier de statement XML.
        /// </summary>
        /// <param name="xFile">Fichier.</param>
        public void LoadXmlFile(IFileInfo xFile)
        {
            if (xFile == null)
            {
                throw new ArgumentNullException(nameof(xFile));
            }

            if (!xFile.Exists)
            {
                throw new InvalidOperationException(CB_Update.Publication_LoadXmlFile_ConfigNotExists.ToFormat(xFile.FullName));
            }

            // Unlike LoadZipFile, the given XML file is read in place and left on disk.
            _catalog = new PublicationCatalog(xFile, _appName);
        }

        /// <summary>
        /// Esquisse le statement XML listant les fichiers a publier.
        /// </summary>
        /// <param name="dir">Dossier contenant les fichiers à inclure.</param>
        /// <param name="allowedExtensions">Extensions de fichiers à inclure.</param>
        /// <param name="publishAppDir">Dossier des fichiers déployés.</param>
        public void SaveFilesToXml(IDirectoryInfo dir, IEnumerable<string> allowedExtensions, IDirectoryInfo publishAppDir)
        {
            if (dir == null)
            {
                throw new ArgumentNullException(nameof(dir));
            }

            if (allowedExtensions == null)
            {
                throw new ArgumentNullException(nameof(allowedExtensions));
            }

            if (publishAppDir == null)
            {
                throw new ArgumentNullException(nameof(publishAppDir));
            }

            // Refresh makes Exists reflect the disk now rather than when the object was created.
            dir.Refresh();

            if (!dir.Exists)
            {
                throw new InvalidOperationException(CB_Update.Publication_SaveFilesTo_DirNotExists.ToFormatInvariant(dir.FullName));
            }

            publishAppDir.Refresh();

            if (!publishAppDir.Exists)
            {
                throw new InvalidOperationException(CB_Update.Publication_SaveFilesTo_PublishDirNotExists.ToFormatInvariant(publishAppDir.FullName));
            }

            // The handler is attached only around ProcessFiles, so FileProcessed fires once for
            // each scanned file, kept or skipped, and the catalog holds no reference to this
            // instance afterwards.
            _catalog = new PublicationCatalog(dir.GetFiles("*.*", SearchOption.AllDirectories), dir, allowedExtensions, publishAppDir);
            _catalog.FileProcessed += Handle_FileProcessed;
            _catalog.ProcessFiles();
            _catalog.FileProcessed -= Handle_FileProcessed;
            // The statement is written into the scanned folder itself as appName + ".xml" and left
            // there.
            _catalog.BuildXmlFile(dir, _appName);
        }

        /// <summary>
        /// Esquisse le statement XML listant les fichiers a publier et les compresses dans un fichier ZIP.
        /// </summary>
        /// <param name="dir">Dossier contenant les fichiers à inclure.</param>
        /// <param name="allowedExtensions">Extensions de fichiers à inclure.</param>
        /// <param name="publishAppDir">Dossier des fichiers déployés.</param>
        public void SaveFilesToZip(IDirectoryInfo dir, IEnumerable<string> allowedExtensions, IDirectoryInfo publishAppDir)
        {
            if (dir == null)
            {
                throw new ArgumentNullException(nameof(dir));
            }

            if (allowedExtensions == null)
            {
                throw new ArgumentNullException(nameof(allowedExtensions));
            }

            if (publishAppDir == null)
            {
                throw new ArgumentNullException(nameof(publishAppDir));
            }

            dir.Refresh();

            if (!dir.Exists)
            {
                throw new InvalidOperationException(CB_Update.Publication_SaveFilesTo_DirNotExists.ToFormatInvariant(dir.FullName));
            }

            publishAppDir.Refresh();

            if (!publishAppDir.Exists)
            {
                throw new InvalidOperationException(CB_Update.Publication_SaveFilesTo_PublishDirNotExists.ToFormatInvariant(publishAppDir.FullName));
            }

            _catalog = new PublicationCatalog(dir.GetFiles("*.*", SearchOption.AllDirectories), dir, allowedExtensions, publishAppDir);
            _catalog.FileProcessed += Handle_FileProcessed;
            _catalog.ProcessFiles();
            _catalog.FileProcessed -= Handle_FileProcessed;

            // The statement is first written into the scanned folder, zipped, then deleted once
            // the archive is closed.
            IFileInfo xmlFile = _catalog.BuildXmlFile(dir, _appName);
            IFileInfo zf = _fileSystem.FileInfo.New(_fileSystem.Path.Combine(dir.FullName, this.ZipFileName));

            // An existing archive is deleted because ZipArchiveMode.Create makes a new file and
            // fails when one already exists.
            zf.Refresh();

            if (zf.Exists)
            {
                zf.Delete();
            }

            using (ZipArchive archive = ZipFile.Open(zf.FullName, ZipArchiveMode.Create))
            {
                // The entry takes only the file name, so extraction in LoadZipFile puts it
                // directly in the temporary folder.
                archive.CreateEntryFromFile(xmlFile.FullName, xmlFile.Name);
            }

            xmlFile.Delete();
        }

        /// <summary>
        /// Relays catalog events so that subscribers receive this Publication as the sender instead
        /// of the internal catalog.
        /// </summary>
        private void Handle_FileProcessed(object? sender, FileProcessEventArgs e)
        {
            OnFileProcessed(e);
        }

        /// <summary>
        /// Comparer une ressource locale par rapport à une ressource de référence.
        /// </summary>
        /// <param name="localPublication">Ressource locale.</param>
        /// <param name="referencePublication">Ressource de référence.</param>
        /// <param name="ignorePathOrExt">Masque des dossiers ou extension à ignorer.</param>
        /// <param name="updateProgramName">Nom du programme de mise à jour.</param>
        /// <param name="updateConfigFileName">Nom de la configuration du programme de mise à jour.</param>
        internal static ActionPublication Compare(Publication localPublication, Publication referencePublication, IEnumerable<string>? ignorePathOrExt, string updateProgramName, string updateConfigFileName)
        {
            if (localPublication == null)
            {
                throw new ArgumentNullException(nameof(localPublication));
            }

            if (referencePublication == null)
            {
                throw new ArgumentNullException(nameof(referencePublication));
            }

            // Files named like the update program or its configuration are left out of both lists,
            // so the updater never schedules itself for download or deletion.
            ActionPublication result = new ActionPublication();

            //Test des fichiers à télécharger ou à remplacer.
            foreach (FichierPublication file in referencePublication.Files!)
            {
                // The name test is a substring match: with updateProgramName "Updater", both
                // "Updater.exe" and "MyUpdater.dll" are skipped, and an empty name skips every
                // file.
                if (!file.NomFichier.Contains(updateProgramName) && !file.NomFichier.Contains(updateConfigFileName))
                {
                    // Example: a reference file "bin/a.dll" of 120 bytes that exists locally with
                    // 100 bytes is not equal, so its Id is added; one missing locally is added
                    // too.
                    if (localPublication.FileExists(file))
                    {
                        if (!localPublication.FileIsEqal(file))
                        {
                            result.FichiersACharger.Add(file.Id);
                        }
                    }
                    else
                    {
                        result.FichiersACharger.Add(file.Id);
                    }
                }
            }

            //Test des fichiers à supprimer.
            foreach (FichierPublication file in localPublication.Files!)
            {
                // Only local files absent from the reference are candidates for deletion; files
                // present in both are never deleted here.
                if (!referencePublication.FileExists(file))
                {
                    if (!file.NomFichier.Contains(updateProgramName) && !file.NomFichier.Contains(updateConfigFileName))
                    {
                        bool ignored = false;

                        if (ignorePathOrExt != null)
                        {
                            foreach (string ignorePEItem in ignorePathOrExt)
                            {
                                // Each mask is turned into a regular expression by
                                // FilePatternToRegex and matched against the file Id; the first
                                // match marks the file as ignored and stops the loop.
                                Regex r = ignorePEItem.FilePatternToRegex();

                                if (r.IsMatch(file.Id))
                                {
                                    ignored = true;
                                    break;
                                }
                            }
                        }

                        if (!ignored)
                        {
                            result.FichiersASupprimer.Add(file.Id);
                        }
                    }
                }
            }

            return result;
        }

        private bool FileExists(FichierPublication file)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            // Ids are lowercased because PublicationCatalog.Add stores them under lowercase keys,
            // so "Bin/A.dll" and "bin/a.dll" are the same file.
            return _catalog!.FilesDictionary.ContainsKey(file.Id.ToLowerInvariant());
        }

        private bool FileIsEqal(FichierPublication file)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            // Looks up the reference file's Id in this instance's catalog; a missing entry counts
            // as different.
            if (!_catalog!.FilesDictionary.ContainsKey(file.Id.ToLowerInvariant()))
            {
                return false;
            }

            bool result = true;
            FichierPublication refFile = _catalog.FilesDictionary[file.Id.ToLowerInvariant()];

            // A null hash is read as empty, so two files both without a hash match on this test;
            // the size must also match, and the modification date is not compared.
            if ((refFile.MD5Hash ?? "") != (file.MD5Hash ?? ""))
            {
                result = false;
            }

            if (refFile.Taille != file.Taille)
            {
                result = false;
            }

            return result;
        }
    }
}
