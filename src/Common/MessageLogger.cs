using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;

namespace GallaTor.Common {
	/// <summary>
	/// Classe de log de messages. Il est le seul point d'entrée pour logguer des messages
	/// dans des fichiers textes.
	/// </summary>
	[ExcludeFromCodeCoverage(Justification = "Couverture non nécessaire : la logique à tester se trouve dans la classe BaseLogWriter")]
	public static class MessageLogger {

		#region "Constantes et variables privées"

		/// <summary>
		/// Variables utilisées afin de créer un singleton thread-safe
		/// </summary>
		static readonly object _syncLock = new object ();

		/// <summary>
		/// Instance sur le writer de log
		/// </summary>
		private static FileLogWriter _instance;

		#endregion

		#region "Propriétés publiques"

		/// <summary>
		/// Double-checked lock: only one FileLogWriter is ever created. It has autoArchiver true,
		/// so the first write of the process archives earlier logs.
		/// </summary>
		public static FileLogWriter LogWriter {
			get {
				if (_instance == null) {
					lock (_syncLock) {
						if (_instance == null) {
							_instance = new FileLogWriter (autoArchiver: true);
						}
					}
				}
				return _instance;
			}
		}

		/// <summary>
		/// Empty until the first write, and empty again after Archiver.
		/// </summary>
		public static string LogFileName {
			get {
				return LogWriter.LogFileName;
			}
		}

		/// <summary>
		/// Null until the first write or Archiver call initialises the writer.
		/// </summary>
		public static IDirectoryInfo CurrentLogDirectory {
			get {
				return LogWriter.CurrentLogDirectory;
			}
		}
		public static IDirectoryInfo ArchiveLogDirectory {
			get {
				return LogWriter.ArchiveLogDirectory;
			}
		}

		#endregion


		/// <summary>
		/// Permet de logger une ligne vide à la fin du fichier
		/// </summary>
		public static void LoggerEmptyLine() {
			// Every member goes through LogWriter, so any call creates the shared writer. Only its
			// creation is locked; writes from several threads reach it without a lock.
			LogWriter.LoggerEmptyLine ();
		}

		/// <summary>
		/// Logger un message formaté
		/// </summary>
		/// <param name="style">le style d'impression du message (voir LogMode)</param>
		/// <param name="logMessage">Le message de log à filtrer et à écrire dans le fichier</param>
		public static void Logger (LogMode style, string logMessage, params object[] args) {
			LogWriter.Logger(style, logMessage, args);
		}

		public static void Logger (LogMode style, char c, int nbRepeat) {
			LogWriter.Logger(style, c, nbRepeat);
		}


		/// <summary>
		/// Logger un message formaté
		/// </summary>
		/// <param name="style">le style d'impression du message (voir LogMode)</param>
		/// <param name="logMessage">Le message de log à filtrer et à écrire dans le fichier</param>
		public static void Logger (LogMode style, string logMessage) {
			LogWriter.Logger(style, logMessage);
		}

		/// <summary>
		/// Gère le répertoire d'archives des logs.
		/// </summary>
		public static void Archiver() {
			// Archives now. The next message starts a new file with a header.
			LogWriter.Archiver ();
		}

	}
}
