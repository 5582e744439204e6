namespace GallaTor.Domain.Authorization {
	/// <summary>
	/// Énumération des permissions qui peuvent être vérifiées sur un droit.
	/// </summary>
	public enum PermissionType {
		/// <summary>Aucune permission.</summary>
		None,
		/// <summary>Accès à la ressource.</summary>
		Acces,
		/// <summary>Affichage de la ressource.</summary>
		Visualisation,
		/// <summary>Exécution de la ressource.</summary>
		Execution,
		/// <summary>Ajout d'éléments dans la ressource.</summary>
		Ajout,
		/// <summary>Modification de la ressource.</summary>
		Modification,
		/// <summary>Suppression d'éléments de la ressource.</summary>
		Suppression,
		/// <summary>Permission particulière, propre à l'application.</summary>
		Special
	}
}
