using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Globalization;
using System.IO.Abstractions;
using System.Collections.Generic;
using System.IO;

namespace GallaTor.Update
{
    /// <summary>
    /// Catalogue de l'emplacement des fichiers d'une ressource Web.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:Nested types should not be visible", Justification = "<En attente>")]
    internal sealed class PublicationCatalog
    {
        /// <summary>
        /// Evenement déclenché à chaque itération sur un fichier du catalogue.
        /// </summary>
        public event EventHandler<FileProcessEventArgs>? FileProcessed;

        [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
        private void OnFileProcessed(FileProcessEventArgs e)
        {
            FileProcessed?.Invoke(this, e);
        }

        /// <summary>
        /// These fields are set only by the folder-scan constructor; with the XML constructor they
        /// stay null and ProcessFiles must not be called.
        /// </summary>
        private readonly IEnumerable<IFileInfo>? _files;
        private readonly IDirectoryInfo? _rootDirectory;
        private readonly IEnumerable<string>? _allowedExtensions;
        private readonly IDirectoryInfo? _publishAppDir;
        private ExtensionPublicationDictionary _extDic = new ExtensionPublicationDictionary();
        private const string ALL_EXTENSIONS_STRING = "[ALL-EXTENSIONS]";
        /// <summary>
        /// Cached once for the whole process and shared by every instance; the lazy initialisation
        /// in the getter is not locked.
        /// </summary>
        private static IEnumerable<ExtensionPublication>? _allExtensions = null;
        private const string FILE_TABLENAME = "FICHIERS";
        private const string EXT_TABLENAME = "EXTENSIONS";

        /// <summary>
        /// Dictionnaire contenant les fichiers de la ressource Web.
        /// </summary>
        public FichierPublicationDictionary FilesDictionary { get; private set; } = new FichierPublicationDictionary();

        /// <summary>
        /// Creation d'une instance catalogue des fichiers contenus dans un fichier d'entreposage temporaire XML..
        /// </summary>
        /// <param name="files">Fichier de stockage.</param>
        /// <param name="appName">Nom de la ressource Web.</param>
        public PublicationCatalog(IFileInfo files, string appName)
        {
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            using (DataSet dsCat = new DataSet(appName))
            {
                dsCat.Locale = CultureInfo.InvariantCulture;
                dsCat.ReadXml(files.FullName);

                // The XML must contain both tables; BuildXmlFile writes them with their schema, even
                // when empty.
                foreach (DataRow dr in dsCat.Tables[FILE_TABLENAME]!.Rows)
                {
                    this.Add(new FichierPublication(dr));
                }

                foreach (DataRow dr in dsCat.Tables[EXT_TABLENAME]!.Rows)
                {
                    this.Add(new ExtensionPublication(dr));
                }
            }
        }

        /// <summary>
        /// Creation d'une instance catalogue des fichiers contenus dans le dossier local.
        /// </summary>
        /// <param name="files">Fichiers du dossier à charger.</param>
        /// <param name="rootDirectory">Dossier source.</param>
        /// <param name="allowedExtensions">Extensions de fichiers à charger.</param>
        /// <param name="publishAppDir">Dossier des fichiers déployés.</param>
        public PublicationCatalog(IFileInfo[] files, IDirectoryInfo rootDirectory, IEnumerable<string> allowedExtensions, IDirectoryInfo? publishAppDir)
        {
            _files = files ?? throw new ArgumentNullException(nameof(files));
            _rootDirectory = rootDirectory ?? throw new ArgumentNullException(nameof(rootDirectory));
            _allowedExtensions = allowedExtensions ?? throw new ArgumentNullException(nameof(allowedExtensions));
            _publishAppDir = publishAppDir;
        }

        /// <summary>
        /// Methode lançant l'analyse des fichiers du dossiers sélectionné.
        /// </summary>
        public void ProcessFiles()
        {
            bool allowAllExt = false;

            foreach (string ext in _allowedExtensions!)
            {
                if (!string.IsNullOrWhiteSpace(ext))
                {
                    string e = ext;

                    // Only the text from the last dot onward is kept, so "*.dll" and "dll" both
                    // become ".dll", and "a.b.txt" becomes ".txt".
                    int i = e.LastIndexOf(".", StringComparison.OrdinalIgnoreCase);

                    if (i != -1)
                    {
                        e = e[i..];
                    }
                    else
                    {
                        e = "." + e;
                    }

                    // The marker reaches this test as ".[ALL-EXTENSIONS]", because the dot prefix
                    // has already been added to it.
                    if (e == "." + ALL_EXTENSIONS_STRING)
                    {
                        allowAllExt = true;
                        // Extensions collected so far are discarded and the loop stops, so the
                        // catalog then records only the marker.
                        _extDic = new ExtensionPublicationDictionary();
                        this.Add(new ExtensionPublication(e));
                        break;
                    }
                    else
                    {
                        if (!_extDic.ContainsKey(e))
                        {
                            this.Add(new ExtensionPublication(e));
                        }
                    }
                }
            }

            foreach (IFileInfo file in _files!)
            {
                bool processed = false;

                FichierPublication fp = new FichierPublication(file, _rootDirectory!);

                // Files in the publish folder and its sub-folders are skipped, whatever the case of
                // the path, as the catalog's Ids ignore case.
                if (_publishAppDir == null || !(file.DirectoryName + Path.DirectorySeparatorChar).StartsWith(Path.TrimEndingDirectorySeparator(_publishAppDir.FullName) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    if (allowAllExt)
                    {
                        this.Add(fp);
                        processed = true;
                    }
                    else
                    {
                        // The lookup uses the file's own extension with its dot; whether case
                        // matters depends on how the dictionary compares keys.
                        if (_extDic.ContainsKey(file.Extension))
                        {
                            this.Add(fp);
                            processed = true;
                        }
                    }
                }

                // Raised for every scanned file, including those left out of the catalog, with
                // processed set to false for them.
                OnFileProcessed(new FileProcessEventArgs(fp, processed));
            }
        }

        /// <summary>
        /// Liste des fichiers dans le catalogue.
        /// </summary>
        public IEnumerable<FichierPublication> Files
        {
            get
            {
                return this.FilesDictionary.Values;
            }
        }

        /// <summary>
        /// Liste des extensions dans le catalogue.
        /// </summary>
        public IEnumerable<ExtensionPublication> Extensions
        {
            get
            {
                return _extDic.Values;
            }
        }

        /// <summary>
        /// Ajoute un fichier de ressource au catalogue.
        /// </summary>
        /// <param name="filePub">Fichier de ressource.</param>
        public void Add(FichierPublication filePub)
        {
            if (filePub == null)
            {
                throw new ArgumentNullException(nameof(filePub));
            }

            // A second file with the same Id apart from case throws, because Dictionary.Add
            // rejects duplicate keys.
            FilesDictionary.Add(filePub.Id.ToLowerInvariant(), filePub);
        }

        /// <summary>
        /// Ajoute une extension au catalogue.
        /// </summary>
        /// <param name="extPub">Extension.</param>
        public void Add(ExtensionPublication extPub)
        {
            if (extPub == null)
            {
                throw new ArgumentNullException(nameof(extPub));
            }

            // Throws on a duplicate extension; ProcessFiles calls ContainsKey first to avoid this.
            _extDic.Add(extPub.Extension, extPub);
        }

        /// <summary>
        /// Ecris le fichier de stockage XML temporaire.
        /// </summary>
        /// <param name="dir">Dossier sauvegarde.</param>
        /// <param name="appName">Nom de la ressource.</param>
        public IFileInfo BuildXmlFile(IDirectoryInfo dir, string appName)
        {
            FileSystem fileSystem = new FileSystem();

            using (DataSet ds = new DataSet(appName))
            {
                ds.Locale = CultureInfo.InvariantCulture;

                //Table des fichiers.
                using (DataTable dataTableFiles = new DataTable(FILE_TABLENAME))
                {
                    dataTableFiles.Locale = CultureInfo.InvariantCulture;
                    DataColumnCollection colsFiles = dataTableFiles.Columns;
                    colsFiles.Add(new DataColumn("ID", Type.GetType("System.String")!));
                    colsFiles.Add(new DataColumn("CheminRelatif", Type.GetType("System.String")!));
                    colsFiles.Add(new DataColumn("NomFichier", Type.GetType("System.String")!));
                    colsFiles.Add(new DataColumn("DateModif", Type.GetType("System.DateTime")!) { DateTimeMode = DataSetDateTime.Utc });
                    colsFiles.Add(new DataColumn("Taille", Type.GetType("System.Int64")!));
                    colsFiles.Add(new DataColumn("MD5Hash", Type.GetType("System.String")!));
                    colsFiles.Add(new DataColumn("ExtensionFichier", Type.GetType("System.String")!));
                    // The unique constraint makes the table reject duplicate Ids; keys are already
                    // unique ignoring case through the dictionary.
                    dataTableFiles.Columns["ID"]!.Unique = true;

                    foreach (FichierPublication file in this.FilesDictionary.Values)
                    {
                        dataTableFiles.Rows.Add(file.GetRow(dataTableFiles));
                    }

                    ds.Tables.Add(dataTableFiles);
                }

                //Table des extensions.
                using (DataTable dataTableExt = new DataTable(EXT_TABLENAME))
                {
                    dataTableExt.Locale = CultureInfo.InvariantCulture;
                    DataColumnCollection colsExt = dataTableExt.Columns;
                    colsExt.Add(new DataColumn("Ext", Type.GetType("System.String")!));
                    dataTableExt.Columns["Ext"]!.Unique = true;

                    foreach (ExtensionPublication ext in _extDic.Values)
                    {
                        dataTableExt.Rows.Add(ext.GetRow(dataTableExt));
                    }

                    ds.Tables.Add(dataTableExt);
                }

                // Must stay the same as Publication.XmlFileName so that LoadZipFile can find this
                // file after extraction.
                IFileInfo xmlFile = fileSystem.FileInfo.New(fileSystem.Path.Combine(dir.FullName, appName + ".xml"));

                // The tables were created in using blocks, but they still belong to ds here, so
                // the write includes both tables, with their schema so that an empty table is
                // read back.
                ds.WriteXml(xmlFile.FullName, XmlWriteMode.WriteSchema);

                return xmlFile;
            }
        }

        /// <summary>
        /// Obtenir tous les extensions sans exception.
        /// </summary>
        public static IEnumerable<ExtensionPublication> AllExtensions
        {
            get
            {
                if (_allExtensions == null)
                {
                    _allExtensions = new List<ExtensionPublication> { new ExtensionPublication(ALL_EXTENSIONS_STRING) };
                }

                return _allExtensions;
            }
        }
    }
}
