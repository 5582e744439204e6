#region ========== using ==========

#endregion

namespace GallaTor.Data.Common {

	/// <summary>
	/// Enumération des états possibles d'un objet sur lequel on peut poser des actions d'ajout, de modification ou de suppression.
	/// </summary>
	public enum DataObjectState {
		/// <summary>
		/// Same four members in the same order as DataState in GallaTor.Objets.Core, so their
		/// numeric values match.
		/// </summary>
		Unchanged,
		Added,

		Modified,
		Deleted,
	}
}
