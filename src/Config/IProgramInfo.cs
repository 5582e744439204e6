using System.IO.Abstractions;

namespace GallaTor.Config {
	/// <summary>
	/// Informations sur le programme en cours, inscrites dans l'en-tête du fichier de log.
	/// </summary>
	public interface IProgramInfo {

		/// <summary>
		/// Dossier du programme, où le fichier de log est écrit.
		/// </summary>
		IDirectoryInfo Location { get; }

		/// <summary>
		/// Nom du programme, qui donne son nom au fichier de log.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Architecture du processus.
		/// </summary>
		string ArchitectureName { get; }
	}
}
