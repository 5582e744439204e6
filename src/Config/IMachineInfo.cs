namespace GallaTor.Config {
	/// <summary>
	/// Informations sur la machine en cours, inscrites dans l'en-tête du fichier de log.
	/// </summary>
	public interface IMachineInfo {

		/// <summary>
		/// Description de la machine, une ligne « libellé : valeur » par information.
		/// </summary>
		string AllPropertiesMessage { get; }
	}
}
