namespace GallaTor.Objets.Core {
	/// <summary>
	/// Énumération des modes suivant lesquels on peut mettre à jour une objet de lignes de données.
	/// </summary>
	public enum ModeMajObjet {
		/// <summary>
		/// NonDefini is 0, so a default value means no update mode has been chosen.
		/// </summary>
		NonDefini,

		/// <summary>Défini le mode d'ajout de l'objet pour mise à jour dans la base de données.</summary>
		Ajout,
		/// <summary>Défini le mode de modification de l'objet pour mise à jour dans la base de données.</summary>
		Modification
	}
}
