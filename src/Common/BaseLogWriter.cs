using System;
using System.Globalization;
using System.IO;
using System.IO.Abstractions;
using System.Text;

using GallaTor.Extensions;
using GallaTor.Config;
using GallaTor.Wrappers;

namespace GallaTor.Common {
	/// <summary>
	/// Classe de log de messages qui peut être instanciée
	/// Super-classe abstraite pour toutes les classes délégués à la persistance
	/// d'entrées de log
	/// </summary>
	public abstract class BaseLogWriter {

		#region "Constantes et variables privées"

		///<summary>
		///Constante représentant le nom du répertoire d'archive des logs.
		///</summary>
		private const string ARCHIVE_DIR_NAME = "LogArchives";

		/// <summary>
		/// Constate : ID du codepage de l'écriture du fichier des logs
		/// </summary>
		private const int TXT_FRENCH_CODEPAGE = 28591;

		/// <summary>
		/// Information sur le programme en cours qui est chargée en cache, après l'appel à SetProgramInfo.
		/// </summary>
		private IProgramInfo _pInfo;

		/// <summary>
		/// Information sur la machine en cours qui est chargée en cache, après l'appel à SetMachineInfo.
		/// </summary>
		private IMachineInfo _mInfo;

		/// <summary>
		/// When true, InitNewLogFile archives the existing .log files before writing the new
		/// header. Archiver sets it back to true at its end, so every later new file archives first
		/// too.
		/// </summary>
		private bool _autoArchiver;

		#endregion

		#region "Requêtes abstraites pour les sous-classes"

		/// <summary>
		/// Subclasses supply these collaborators. InitVariables and Logger throw
		/// NotImplementedException when the program info, the machine info or the clock comes back
		/// null.
		/// </summary>
		protected abstract IProgramInfo RequestProgramInfo();
		protected abstract IDateTime RequestDateTime();
		protected abstract IMachineInfo RequestMachineInfo();
		protected abstract IStreamWriter RequestStreamWriter();

		protected abstract IDirectoryInfo RequestDirectoryInfo(string path);
		protected abstract IFileInfo RequestFileInfo(string fileName);

		#endregion

		#region "Propriétés publiques"

		/// <summary>
		/// Stays null until InitVariables first runs. That null is what makes InitVariables load
		/// the program and machine info, so they are loaded only once.
		/// </summary>
		public IDirectoryInfo CurrentLogDirectory {
			get;
			private set;
		}
		public IDirectoryInfo ArchiveLogDirectory { get; private set; }
		/// <summary>
		/// An empty name means no file has been started yet. The next Logger or LoggerEmptyLine
		/// call then runs InitNewLogFile and writes a fresh header. Archiver empties it again.
		/// </summary>
		public string LogFileName { get; private set; } = string.Empty;

		#endregion

		#region "Constructeurs"
		public BaseLogWriter(bool autoArchiver) {
			_autoArchiver = autoArchiver;
		}
		#endregion

		#region "Méthodes privées"

		/// <summary>
		/// Méthode : Initialise les "variables" du nom du log file, les informations sur le programme ainsi que celles sur la machine
		/// </summary>
		private void InitNewLogFile() {

			InitVariables();

			// On archive d'abord, pour ne pas avoir à archiver le nouveau fichier
			if (_autoArchiver) {
				// Archiver also moves the file this writer used before. It empties LogFileName,
				// which is assigned again just below.
				Archiver();
			}

			// le nom du fichier est constitué du nom de l'application
			LogFileName = Path.Combine(_pInfo.Location.FullName, _pInfo.Name + ".log");

			// LogFileName must be set before this call. Otherwise Logger would still see it empty
			// and re-enter InitNewLogFile.
			Logger(LogMode.LogPartTitle, "DEMARRAGE DU PROGRAMME {0} (Architecture : {1})", _pInfo.Name, _pInfo.ArchitectureName);

			// Logger toutes les infos concernant la machine
			Logger(LogMode.NewLineNoHour, "CONFIGURATION DE LA MACHINE :");
			// Writes a rule of 30 '=' characters under the heading.
			Logger(LogMode.NewLineNoHour, '=', 30);

			// Under NewLineNoHour every line break in the machine description is followed by 20
			// spaces, so the block stays indented.
			Logger(LogMode.NewLineNoHour, _mInfo.AllPropertiesMessage + Environment.NewLine);

			// ajout à la fin du fichier : logger le démarrage du programme
			Logger(LogMode.NewLineWithHour, "Lancement du programme");
		}

		/// <summary>
		/// Runs its body only while CurrentLogDirectory is null. The archive folder is the
		/// "LogArchives" subfolder of the program location, for example
		/// &lt;location&gt;\LogArchives.
		/// </summary>
		private void InitVariables() {
			if (CurrentLogDirectory == null) {
				// Récuperer les infos sur le programme et sur la machine, pour les déposer dans les logs
				_pInfo = RequestProgramInfo();
				_mInfo = RequestMachineInfo();

				if (_pInfo == null) {
					throw new NotImplementedException(CB_Common.BaseLogWriter_InitNewLogFile_IProgramInfoMissing.ToFormatInvariant(GetType().Name));
				}
				if (_mInfo == null) {
					throw new NotImplementedException(CB_Common.BaseLogWriter_InitNewLogFile_IMachineInfoMissing.ToFormatInvariant(GetType().Name));
				}

				CurrentLogDirectory = _pInfo.Location;
				ArchiveLogDirectory = RequestDirectoryInfo (Path.Combine (CurrentLogDirectory.FullName, ARCHIVE_DIR_NAME));
			}
		}
		#endregion

		#region "Méthodes publiques"

		/// <summary>
		/// Permet de logger une ligne vide à la fin du fichier
		/// </summary>
		public void LoggerEmptyLine() {

			//Test si un fichier de trace a été crée ou non
			if ( string.IsNullOrEmpty(LogFileName) ){
				//Si aucun fichier n’a été crée, alors on en crée un automatiquement et on profite au passage d'avoir le fichier le journal de trace avec les informations de base
				InitNewLogFile();
			}

			// Nouvelle instance de la classe StreamWriter
			// On passe en paramètre l'emplacement du fichier de déclaration\token
			// le boolean permet de dire si un nouveau fichier est crée ou si on réécrit
			// par dessus le fichier existant
			// Passe en paramètre l'encodage du codepage TXT_FRENCH_CODEPAGE pour forcer l'encodage ANSI et le format du texte en français.
			using (IStreamWriter sr = RequestStreamWriter()) {
				// The writer is opened in append mode and disposed after each call, so the file is
				// not held open between writes.
				sr.Initialize(LogFileName, true, Encoding.GetEncoding(TXT_FRENCH_CODEPAGE));

				// Ajoute la chaine dans le fichier de trace.
				sr.Write(Environment.NewLine);

				//Flush garantit que tout est écrit avant de poursuivre.
				sr.Flush();
			}

		}


		/// <summary>
		/// Logger un message formaté
		/// </summary>
		/// <param name="style">le style d'impression du message (voir LogMode)</param>
		/// <param name="logMessage">Le message de log à filtrer et à écrire dans le fichier</param>
		public void Logger (LogMode style, string logMessage, params object[] args) {

			// Rejects null or empty before formatting. The two-argument overload then also rejects
			// a formatted result that is only whitespace.
			if (string.IsNullOrEmpty(logMessage)) {
				throw new ArgumentNullException("logMessage");
			}

			Logger (style, logMessage.ToFormatInvariant(args));

		}

		/// <summary>
		/// With nbRepeat 0 the string is empty and the Logger below throws ArgumentNullException. A
		/// negative count makes the string constructor throw ArgumentOutOfRangeException.
		/// </summary>
		public void Logger (LogMode style, char c, int nbRepeat) {
			this.Logger(style, new string (c, nbRepeat));
		}


		/// <summary>
		/// Logger un message formaté
		/// </summary>
		/// <param name="style">le style d'impression du message (voir LogMode)</param>
		/// <param name="logMessage">Le message de log à filtrer et à écrire dans le fichier</param>
		public void Logger (LogMode style, string logMessage) {

			// Continuation lines of a multi-line message get 20 spaces after each line break, so
			// they line up under the text and not under the timestamp.
			string carriageReturn = Environment.NewLine;

			//Test si un fichier de trace a été crée ou non
			if ( string.IsNullOrEmpty(LogFileName) ){
				//Si aucun fichier n’a été crée, alors on en crée un automatiquement et on profite au passage d'avoir le fichier le journal de trace avec les informations de base
				InitNewLogFile();
			}

			// pas de génération de trace vide
			if (string.IsNullOrWhiteSpace(logMessage)) {
				// The file and its header are created before this check, so a blank message still
				// starts a log file.
				throw new ArgumentNullException("logMessage");
			}

			var now = RequestDateTime();

			if (now == null) {
				throw new NotImplementedException(CB_Common.BaseLogWriter_Logger_IDateTimeMissing.ToFormatInvariant(GetType().Name));
			}

			// fr-FR "d" and "T" give a header shaped dd/MM/yyyy HH:mm:ss, 19 characters, which the
			// 20-space indent covers.
			DateTime dt = now.Now;
			CultureInfo ci = CultureInfo.GetCultureInfo("fr-FR");
			string headerWithDate = dt.ToString(format: "d", provider: ci) + " " + dt.ToString(format: "T", provider: ci);

			// Nouvelle instance de la classe StreamWriter
			// On passe en paramètre l'emplacement du fichier de déclaration\token
			// le boolean permet de dire si un nouveau fichier est crée ou si on réécrit
			// par dessus le fichier existant
			// Passe en paramètre l'encodage du codepage TXT_FRENCH_CODEPAGE pour forcer l'encodage ANSI et le format du texte en français.
			using (IStreamWriter sr = RequestStreamWriter()) {
				sr.Initialize(LogFileName, true, Encoding.GetEncoding(TXT_FRENCH_CODEPAGE));

				var sb = new StringBuilder();

				// 20 espaces.
				string hourBlock = new string(' ', 20);
				// Separator rules are 76 characters wide. hourBlock is the indent used for lines
				// that carry no timestamp.
				string logPartLine = new string('-', 76);
				string typeOneLeft = new string('#', 1);
				string typeTwoLine = new string('#', 76);

				// Every style except CurrrentLine starts with a line break and none ends with one.
				// The file therefore ends mid-line, which is what lets CurrrentLine append to the
				// previous entry.
				switch(style) {
				case LogMode.NewLineNoHour:
					// Ligne vierge (pas d'heure)
					sb.AppendLine();
					sb.Append(hourBlock);
					sb.Append(logMessage.Replace(carriageReturn, carriageReturn + hourBlock));
					break;

				case LogMode.ResultLine:
					// Résultat
					sb.AppendLine();
					sb.Append(hourBlock);
					sb.Append("    > ");
					sb.Append(logMessage);
					break;

				case LogMode.LogPartTitle:
					// Début de fichier (présence ou absence de saut de ligne)
					if (sr.BaseStream.Length > 0) {
						sb.AppendLine();
						sb.AppendLine();
					}
					sb.AppendLine (logPartLine);
					sb.AppendLine(" " + logMessage);
					sb.AppendLine (logPartLine);
					break;

				case LogMode.EventLine:
					sb.AppendLine();
					sb.Append(headerWithDate + " >>>>>> " + logMessage + " <<<<<< ");
					break;

				case LogMode.BigLogTitle:
					// Début de fichier (présence ou absence de saut de ligne)
					sb.AppendLine();
					sb.AppendLine();
					sb.AppendLine (typeTwoLine);
					sb.AppendLine (typeOneLeft);
					sb.AppendLine ("# " + logMessage);
					sb.AppendLine (typeOneLeft);
					sb.AppendLine (typeTwoLine);
					break;

				case LogMode.NewLineWithHour:
					// Création de trace ordinaire, en nouvelle ligne
					sb.AppendLine();
					sb.Append(headerWithDate + " - " + logMessage.Replace(carriageReturn, carriageReturn + hourBlock));
					break;

				case LogMode.CurrrentLine:
					// Création de trace ordinaire, dans la ligne courante
					sb.Append(" " + logMessage.Replace(carriageReturn, carriageReturn + hourBlock));
					break;

				case LogMode.NewLineNoFormatting:
					sb.AppendLine();
					sb.Append(logMessage);
					break;

				default:
					// An out-of-range LogMode throws here, after the file is opened but before
					// anything is written.
					throw new InvalidOperationException(CB_Common.BaseLogWriter_Logger_InvalidLogMode.ToFormatInvariant(style));
				}

				// Au final, tout ce qui est log pour les grands titres, est en majuscules.
				string _trace = sb.ToString();
				// Uppercasing is applied after formatting, so for EventLine the date header and
				// the markers are included too. Digits and punctuation are unchanged.
				if (style == LogMode.BigLogTitle | style == LogMode.EventLine | style == LogMode.LogPartTitle) {
					_trace = _trace.ToUpper(CultureInfo.InvariantCulture);
				}
				sr.Write(_trace);

				//Flush garantit que tout est écrit avant de poursuivre.
				sr.Flush();
			}
		}

		/// <summary>
		/// Gère le répertoire d'archives des logs.
		/// </summary>
		public void Archiver() {

			// Archiver may be called before anything has been logged, so it resolves the
			// directories itself.
			InitVariables();

			/*
				fonctionnement archivage : 
				- copie tous les fichiers *.log du repertoire des logs courant dans le repertoire
				"LogArchives", en ajoutant un yyyyMMdd-HHmmss à la fin du nom
				- si le fichier existe déjà, on le duplique avec un (n) à la fin du nom
				- efface tous les fichiers plus vieux qu'un mois dans le repertoire "LogArchives"
			*/

			foreach (IFileInfo fi in CurrentLogDirectory.GetFiles("*.log")) {

				// on n'archive pas les trace de SqlServerCompact qui sont supprimées tout de suite
				// cela evite un warning au démarrage du programme
				// ce serait pas le pire qu'on n'archive plus les traces de SQL du client leger
				if (fi.Name.Contains("SqlSpy")) {
					// Files whose name contains "SqlSpy" are left where they are, neither copied
					// nor deleted.
					continue;
				}

				// The archive name uses the file's last write time, not the current time. For
				// example, app.log last written at 14:07:09 becomes app_<yyyyMMdd>-140709.log.
				var date = fi.LastWriteTime;
				string newFilePath = string.Empty;

				// copie et compte les tentatives pour eviter les fichiers de même nom
				for(int retry = 0; retry <= 100; retry++) {

					// Try 0 uses the plain name. Tries 1 to 100 append "(n)" until a name that
					// does not yet exist is found.
					if (retry == 0)	{
						newFilePath = Path.Combine(ArchiveLogDirectory.FullName,
							"{0}_{1}-{2}.log".ToFormatInvariant(

								// Garder le nom du fichier original, sans l'extension
								Path.GetFileNameWithoutExtension(fi.Name),

								// Date dans le nom du fichier (grand format)
								date.ToString("yyyyMMdd", CultureInfo.InvariantCulture),

								// Heure dans le nom du fichier (grand format)
								date.ToString("HHmmss", CultureInfo.InvariantCulture))
							);
					}
					else {
						newFilePath = Path.Combine(ArchiveLogDirectory.FullName,
							"{0}_{1}-{2}({3}).log".ToFormatInvariant(

								// Garder le nom du fichier original, sans l'extension
								Path.GetFileNameWithoutExtension(fi.Name),

								// Date dans le nom du fichier (grand format)
								date.ToString("yyyyMMdd", CultureInfo.InvariantCulture),

								// Heure dans le nom du fichier (grand format)
								date.ToString("HHmmss", CultureInfo.InvariantCulture),
								retry)
							);
					}

					var newFile = RequestFileInfo(newFilePath);

					if ( ! newFile.Exists) {
						break;
					}
				}

				// Refresh is needed because IDirectoryInfo caches Exists. The folder is only
				// created once there is a file to copy into it.
				ArchiveLogDirectory.Refresh();

				if (!ArchiveLogDirectory.Exists) {
					ArchiveLogDirectory.Create();
				}

				// new copy
				fi.CopyTo(newFilePath);

				// delete file in current directory
				if (fi.Exists) {
					fi.Delete();
				}

			} // foreach


			// delete archives older than one month

			var now = RequestDateTime();

			if (now == null) {
				throw new NotImplementedException(CB_Common.BaseLogWriter_Logger_IDateTimeMissing.ToFormatInvariant(GetType().Name));
			}

			DateTime nowTime = now.Now;

			ArchiveLogDirectory.Refresh();

			if (ArchiveLogDirectory.Exists) {
				// Age is judged by CreationTime, not by the date in the name, and every file in
				// the folder is checked. AddMonths clamps to the month's end, so from 31 March the
				// limit is the last day of February.
				DateTime limitTime = nowTime.AddMonths(-1);
				foreach (IFileInfo fi in ArchiveLogDirectory.GetFiles()) {
					if (fi.CreationTime < limitTime) {
						fi.Delete();
					}
				}
			} //if 

			// Emptying the name makes the next Logger call start a new file with a header. With
			// _autoArchiver true, that call archives first.
			LogFileName = string.Empty;

			_autoArchiver = true;

		}

		#endregion

	}
}
