using System;
using System.Data.Common;
using System.IO;
using System.IO.Abstractions;
using GallaTor.Common;
using GallaTor.Config;

namespace GallaTor.Diagnostics {
	/// <summary>
	/// Journal espion des accès aux données : des parties titrées dans un fichier de log à part,
	/// &lt;programme&gt;_SqlSpy.log, à côté du log du programme (l'archivage le laisse en place).
	/// </summary>
	public static class DataAccessSpy {

		/// <summary>
		/// Suffixe du nom du fichier de log espion.
		/// </summary>
		private const string SPY_SUFFIX = "_SqlSpy";

		private static SpyLogWriter _logWriter = new SpyLogWriter();

		/// <summary>
		/// Identifiant de la partie ouverte par le dernier BeginLogging.
		/// </summary>
		private static Guid _currentGuid = Guid.Empty;

		/// <summary>
		/// Vrai entre BeginLogging et le StopLogging qui lui correspond.
		/// </summary>
		public static bool SpyActive { get; private set; }

		/// <summary>
		/// Ouvre une partie titrée dans le log espion.
		/// </summary>
		/// <param name="sTitreLogPart">Titre de la partie.</param>
		/// <param name="bClearLogBefore">Vide le fichier de log espion avant d'écrire.</param>
		/// <returns>Identifiant à passer à StopLogging.</returns>
		public static Guid BeginLogging (string sTitreLogPart, bool bClearLogBefore) {
			if (bClearLogBefore) {
				// Un nouvel écrivain repart d'un fichier vide, avec son en-tête.
				_logWriter = new SpyLogWriter();
				_logWriter.EffacerFichier();
			}
			_logWriter.Logger(LogMode.LogPartTitle, sTitreLogPart);
			_currentGuid = Guid.NewGuid();
			SpyActive = true;
			return _currentGuid;
		}

		/// <summary>
		/// Ferme la partie ouverte par BeginLogging, si l'identifiant est le sien.
		/// </summary>
		/// <param name="uid">Identifiant rendu par BeginLogging.</param>
		public static void StopLogging (Guid uid) {
			if (!SpyActive || uid != _currentGuid) {
				return;
			}
			_logWriter.Logger(LogMode.NewLineNoHour, '-', 76);
			_currentGuid = Guid.Empty;
			SpyActive = false;
		}

		/// <summary>
		/// Ecrit le texte d'une commande, puis le nom et la valeur de chacun de ses paramètres,
		/// dans la partie ouverte ; ne fait rien si aucune partie n'est ouverte.
		/// </summary>
		/// <param name="cmd">Commande sur le point d'être exécutée.</param>
		public static void LogCommand (DbCommand cmd) {
			if (!SpyActive) {
				return;
			}
			_logWriter.Logger(LogMode.NewLineWithHour, cmd.CommandText);
			foreach (DbParameter param in cmd.Parameters) {
				_logWriter.Logger(LogMode.NewLineNoHour, "    {0} = {1}", param.ParameterName, param.Value);
			}
		}

		/// <summary>
		/// Ecrivain du log espion : celui du programme, sous le nom &lt;programme&gt;_SqlSpy.
		/// </summary>
		private sealed class SpyLogWriter : FileLogWriter {

			public SpyLogWriter () : base(false) {
			}

			protected override IProgramInfo RequestProgramInfo () {
				return new SpyProgramInfo(base.RequestProgramInfo());
			}

			/// <summary>
			/// Supprime le fichier de log espion s'il existe.
			/// </summary>
			public void EffacerFichier () {
				IProgramInfo pInfo = RequestProgramInfo();
				IFileInfo fi = RequestFileInfo(Path.Combine(pInfo.Location.FullName, pInfo.Name + ".log"));
				if (fi.Exists) {
					fi.Delete();
				}
			}
		}

		/// <summary>
		/// Informations du programme, avec le suffixe espion ajouté au nom.
		/// </summary>
		private sealed class SpyProgramInfo : IProgramInfo {

			private readonly IProgramInfo _programInfo;

			public SpyProgramInfo (IProgramInfo programInfo) {
				_programInfo = programInfo;
			}

			public IDirectoryInfo Location => _programInfo.Location;

			public string Name => _programInfo.Name + SPY_SUFFIX;

			public string ArchitectureName => _programInfo.ArchitectureName;
		}
	}
}
