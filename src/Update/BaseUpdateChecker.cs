using GallaTor.Common;
using GallaTor.UI.Core;
using System.IO.Abstractions;

namespace GallaTor.Update
{
    /// <summary>
    /// Collecte des actions de mise à jour...
    /// </summary>
    public abstract class BaseUpdateChecker
    {
        #region declaration
        /// <summary>
        /// A real file system is created here rather than injected. Tests change behaviour through
        /// the virtual members below.
        /// </summary>
        private readonly FileSystem _fileSystem;
        /// <summary>
        /// Not readonly because Check disposes the splash screen once and clears this field.
        /// </summary>
        private System.IDisposable _splashForm;
        #endregion declaration

        #region Constructeur

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="BaseUpdateChecker"/>.
        /// </summary>
        /// <param name="nomProgramme">Le nom du programme.</param>
        /// <param name="sourceDirectory">Le dossier de publication de la mise à jour.</param>
        /// <param name="splashForm">Formulaire splashscreen...</param>
        protected BaseUpdateChecker(string nomProgramme, IDirectoryInfo sourceDirectory, System.IDisposable splashForm)
        {
            NomProgramme = nomProgramme;
            SourceDirectory = sourceDirectory;
            _splashForm = splashForm;
            ActionFromLastCheck = null;
            _fileSystem = new FileSystem();
        }

        #endregion Constructeur

        #region Propriétés abstract

        /// <summary>
        /// Nom du programme permettant la mise à jour
        /// </summary>
        /// <value>The name of the update program.</value>
        protected abstract string UpdateProgramName { get; }

        /// <summary>
        /// Assesseur de UpdateConfigFileName (Nom du fichier de configuration de l'application permettant la mise à jour).
        /// <returns>Le nom du fichier de configuration de l'application permettant la mise à jour.</returns>
        /// </summary>
        protected abstract string UpdateConfigFileName { get; }

        /// <summary>
        /// Doit on forcer la mise à jour.
        /// </summary>
        /// <value><c>true</c> mise à jour forcée en un clique; sinon, <c>false</c>.</value>
        protected abstract bool ForceToUpdate { get; }

        /// <summary>
        /// Liste des chemins ou extensions à ignorer lors de la comparaison
        /// </summary>
        /// <value>Les chemins ou extensions ignorés.</value>
        protected abstract System.Collections.Generic.IEnumerable<string> IgnorePathOrExt { get; }

        /// <summary>
        /// Lancement de l'application de mise à jour ou non...
        /// </summary>
        protected abstract bool RunUpdateProg { get; }

        #endregion Propriétés abstract

        #region Propriétés

        /// <summary>
        /// Recupere les dernieres actions de check
        /// </summary>
        public ActionPublication? ActionFromLastCheck { get; private set; }

        /// <summary>
        /// Nom du programme
        /// </summary>
        /// <value>The program name.</value>
        protected string NomProgramme { get; private set; }

        /// <summary>
        /// Répertoire de publication.
        /// </summary>
        /// <value>The source directory.</value>
        protected IDirectoryInfo SourceDirectory { get; private set; }

        /// <summary>
        /// Doit on tester, test unitaire ?
        /// </summary>
        /// <value><c>true</c> si execution dans un test unitaire; sinon, <c>false</c>.</value>
        protected virtual bool IsUnitTesting => false;

        /// <summary>
        /// Répertoire de base pour le programme
        /// </summary>
        /// <value>The local base directory.</value>
        protected virtual System.IO.Abstractions.IDirectoryInfo LocalBaseDirectory => _fileSystem.DirectoryInfo.New(_fileSystem.Directory.GetCurrentDirectory());

        /// <summary>
        /// Liste des extensions possible par le programme
        /// </summary>
        /// <value>The extension possibles.</value>
        protected virtual System.Collections.Generic.IEnumerable<ExtensionPublication> LocalExtensions => PublicationCatalog.AllExtensions;

        #endregion Propriétés

        #region Méthodes

        /// <summary>
        /// Vérifie si une mise à jour est nécessaire...
        /// </summary>
        /// <param name="refArchive">Fichier d'archive de publication au format CBZ (ZIP avec diffrérant niveau de compression...).</param>
        /// <returns>Un code pour savoir ce que l'on doit faire.</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.DirectoryNotFoundException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        /// <exception cref="System.UnauthorizedAccessException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.Security.SecurityException"></exception>
        /// <exception cref="System.PlatformNotSupportedException"></exception>
        /// <exception cref="GallaTor.Update.PublicationException"></exception>
        /// <exception cref="System.InvalidOperationException"></exception>
        public UpdateCheckerAction Check(IFileInfo refArchive)
        {
            // Cleared before any validation, so if a check below throws, the previous result is
            // not left visible.
            ActionFromLastCheck = null;
            if (refArchive is null)
            {
                throw new System.ArgumentNullException(nameof(refArchive));
            }

            // Refresh so Exists reflects the disk now rather than a cached state.
            refArchive.Refresh();
            if (!refArchive.Exists)
            {
                throw new System.InvalidOperationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, CB_Update.UpdateChecker_Check_RefFileNotExists, refArchive.FullName));
            }

            if (string.IsNullOrEmpty(NomProgramme))
            {
                throw new System.InvalidOperationException(CB_Update.UpdateChecker_Check_UndefiniedProgram);
            }

            SourceDirectory.Refresh();
            if (!SourceDirectory.Exists)
            {
                throw new System.InvalidOperationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, CB_Update.UpdateChecker_Check_SourceDirNotExists, SourceDirectory));
            }

            MessageLogger.Logger(LogMode.LogPartTitle, CB_Update.UpdateChecker_Check_Titel_LogMessage);
            MessageLogger.Logger(LogMode.NewLineWithHour, CB_Update.UpdateChecker_Check_LoadConfigMajProg_LogMessage);
            // The update program is copied from the publication folder over the local copy on
            // every check, even when no update turns out to be needed.
            _fileSystem.File.Copy(_fileSystem.Path.Combine(SourceDirectory.FullName, UpdateProgramName), _fileSystem.Path.Combine(LocalBaseDirectory.FullName, UpdateProgramName), true);

            var publicationSource = new Publication(NomProgramme);
            publicationSource.LoadZipFile(refArchive);
            MessageLogger.Logger(LogMode.ResultLine, CB_Update.UpdateChecker_Check_Ok);

            MessageLogger.Logger(LogMode.NewLineWithHour, CB_Update.UpdateChecker_Check_LoadConfig_LogMessage);
            // The local state is read from LocalBaseDirectory, which defaults to the current
            // working directory.
            var publicationLocale = new Publication(NomProgramme, LocalBaseDirectory, LocalExtensions);
            MessageLogger.Logger(LogMode.ResultLine, CB_Update.UpdateChecker_Check_Ok);

            MessageLogger.Logger(LogMode.NewLineWithHour, CB_Update.UpdateChecker_Check_CompareConfig_LogMessage);
            // Argument order matters: local publication first, then the source. The update program
            // and its configuration file names are passed to the comparison too.
            var action = Publication.Compare(publicationLocale, publicationSource, IgnorePathOrExt, UpdateProgramName, UpdateConfigFileName);
            // Stored before the user is asked, so the caller can still read the result if the
            // update is declined.
            ActionFromLastCheck = action;

            if (action.MajNeeded)
            {
                MessageLogger.Logger(LogMode.ResultLine, CB_Update.UpdateChecker_Check_UpdateNeeded_LogMessage);

                var majArguments = new System.Text.StringBuilder();

                // lors d'un test unitaire, le nom de l'assembly est remplacé en prod par le nom de l'application en cours pour le kill !
                if (IsUnitTesting)
                {
                    // Every value has its spaces replaced by '¤', because the switches are
                    // separated by spaces. Example: "Mon Prog" gives " /A:Mon¤Prog.exe".
                    _ = majArguments.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " /A:{0}.exe", NomProgramme.Replace(' ', '¤'));
                }
                else
                {
                    // In production the name of the running executable is passed instead of
                    // NomProgramme.
                    _ = majArguments.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " /A:{0}", _fileSystem.Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().Location).Replace(' ', '¤'));
                }

                // A trailing separator is added to the folder. Example: "C:\Pub Dir" gives "
                // /D:C:\Pub¤Dir\".
                _ = majArguments.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " /D:{0}", $"{SourceDirectory.FullName}{_fileSystem.Path.DirectorySeparatorChar}".Replace(' ', '¤')); // Pour les fichiers zip
                // /M and /S are written only for non-empty lists, so the lone "¤" text is never
                // passed.
                if (action.FichiersACharger.Count > 0)
                {
                    _ = majArguments.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " /M:{0}", action.FichiersAChargerText.Replace(' ', '¤'));
                }

                if (action.FichiersASupprimer.Count > 0)
                {
                    _ = majArguments.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " /S:{0}", action.FichiersASupprimerText.Replace(' ', '¤'));
                }

                // The arguments go to a file in the local directory, replacing any previous one.
                var fileArg = _fileSystem.FileInfo.New(_fileSystem.Path.Combine(LocalBaseDirectory.FullName, UpdateConfigFileName));
                fileArg.Refresh();
                if (fileArg.Exists)
                {
                    fileArg.Delete();
                }

                using (var sw = new System.IO.StreamWriter(fileArg.FullName))
                {
                    // Trim drops the leading space of the first switch.
                    sw.Write(majArguments.ToString().Trim());
                    sw.Flush();
                }

                // The splash screen is closed before any dialog. The field is then set to null so
                // it is never disposed twice.
                if (_splashForm is not null)
                {
                    _splashForm.Dispose();
                    _splashForm = null;
                }

                if (ForceToUpdate)
                {
                    UserMessage.MessageWarning(CB_Update.UpdateChecker_Check_UpdateNeeded_MessageTitel, CB_Update.UpdateChecker_Check_UpdateNeeded_Forced_Message);
                }
                else
                {
                    if (UserMessage.MessageQuestion(MessageQuestionType.YesNo, CB_Update.UpdateChecker_Check_UpdateNeeded_MessageTitel, CB_Update.UpdateChecker_Check_UpdateNeeded_Optionnal_Message) == UserMessageResponse.No)
                    {
                        // Declining leaves the argument file, the copied updater and
                        // ActionFromLastCheck in place.
                        return UpdateCheckerAction.NoAction;
                    }
                }

                // When RunUpdateProg is false, ExitMainApp is still returned and the launch is
                // left to the caller.
                if (RunUpdateProg)
                {
                    _ = System.Diagnostics.Process.Start(UpdateProgramName);
                }

                // Reached when the update is forced, or when the user accepts it.
                return UpdateCheckerAction.ExitMainApp;
            }
            else
            {
                MessageLogger.Logger(LogMode.ResultLine, CB_Update.UpdateChecker_Check_UpdateSuccess_LogMessage);
                return UpdateCheckerAction.NoAction;
            }
        }

        #endregion Méthodes
    }
}
