namespace GallaTor.Common {

	/// <summary>
	/// Styles d'impression d'un message dans le fichier de log.
	/// </summary>
	public enum LogMode {
		/// <summary>Nouvelle ligne, message écrit tel quel.</summary>
		NewLineNoFormatting,

		/// <summary>Nouvelle ligne précédée de la date et de l'heure.</summary>
		NewLineWithHour,

		/// <summary>Nouvelle ligne sans date ni heure.</summary>
		NewLineNoHour,

		/// <summary>Message ajouté à la ligne courante.</summary>
		CurrrentLine,

		/// <summary>Titre de partie encadré de lignes de tirets.</summary>
		LogPartTitle,

		/// <summary>Ligne de résultat.</summary>
		ResultLine,

		/// <summary>Ligne d'événement datée.</summary>
		EventLine,

		/// <summary>Grand titre encadré de dièses.</summary>
		BigLogTitle,
	}
}
