namespace GallaTor.Objets.Core {

	/// <summary>
	/// Enumération des états possibles d'un objet sur lequel on peut poser des actions d'ajout, de modification ou de suppression.
	/// </summary>
	public enum DataState {
		/// <summary>
		/// Unchanged is 0, so a default value reads as Unchanged. The order matches
		/// DataObjectState.
		/// </summary>
		Unchanged,
		Added,
		Modified,
		Deleted
	}
}
