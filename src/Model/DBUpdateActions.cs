namespace GallaTor.Model {

	/// <summary>
	/// Instruction lors d'une mise à jour de la base de données.
	/// </summary>
	[System.Flags]
	public enum DBUpdateActions {
		/// <summary>Défini comme étant une instruction vide.</summary>
		None,

		/// <summary>Instruit à ignoré la mise à jour de la base de données.</summary>
		Ignore,

		/// <summary>Instruit à ajouter une nouvelle ligne dans la base de données.</summary>
		Add,

		/// <summary>Instruit à modifier une ligne dans la base de données.</summary>
		Modify,

		/// <summary>Instruit à effacer une ligne dans la base de données.</summary>
		Delete,

	}
}
