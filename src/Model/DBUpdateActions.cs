namespace GallaTor.Model {

	/// <summary>
	/// Instruction lors d'une mise à jour de la base de données.
	/// </summary>
	[System.Flags]
	public enum DBUpdateActions {
		/// <summary>Défini comme étant une instruction vide.</summary>
		None = 0,

		/// <summary>Instruit à ignoré la mise à jour de la base de données.</summary>
		Ignore = 1,

		/// <summary>Instruit à ajouter une nouvelle ligne dans la base de données.</summary>
		Add = 2,

		/// <summary>Instruit à modifier une ligne dans la base de données.</summary>
		Modify = 4,

		/// <summary>Instruit à effacer une ligne dans la base de données.</summary>
		Delete = 8,

	}
}
