namespace GallaTor.Objets.Core {
	/// <summary>
	/// Énumération des actions réalisées sur un objet lors de sa mise à jour dans une collection.
	/// </summary>
	public enum ActionRealiseSurObjet {
		/// <summary>L'objet a été ajouté.</summary>
		Ajout,
		/// <summary>L'objet a été modifié.</summary>
		Modification
	}
}
