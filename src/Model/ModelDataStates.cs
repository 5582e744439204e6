#region ========== using ==========

#endregion

namespace GallaTor.Model {

	#region "Enumeration ModelDataStates"

	/// <summary>
	/// Enumeration regroupant l'état d'un modèle de données.
	/// </summary>
	[System.Flags]
	public enum ModelDataStates {
		/// <summary>
		/// Values run 0 to 4 in declaration order.
		/// </summary>
		None,
		Unchanged,
		Detached,
		Modified,
		Deleted,
	}
	#endregion

}
